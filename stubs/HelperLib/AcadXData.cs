// Stand-in for the maker's helper library (CKB), written from its callers: XData string flags
// under a registered application, on the host API. Not the maker's code.
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.Extention
{
    public static class AcadXData
    {
        /// <summary>Registers the application when the database lacks it and sets the object's XData for it to the one string.</summary>
        public static void SetXData(Transaction trans, Database db, DBObject obj, string regAppName, string value)
        {
            RegAppTable regAppTable = (RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForRead);
            if (!regAppTable.Has(regAppName))
            {
                regAppTable.UpgradeOpen();
                RegAppTableRecord regApp = new RegAppTableRecord();
                regApp.Name = regAppName;
                regAppTable.Add(regApp);
                trans.AddNewlyCreatedDBObject(regApp, true);
            }
            obj.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, regAppName),
                new TypedValue((int)DxfCode.ExtendedDataAsciiString, value));
        }

        /// <summary>Whether the object's XData for the application holds this string.</summary>
        public static bool ContainsXData(DBObject obj, string regAppName, string value)
        {
            ResultBuffer xdata = obj.GetXDataForApplication(regAppName);
            return xdata != null && xdata.AsArray().Any(tv => tv.TypeCode == (int)DxfCode.ExtendedDataAsciiString && (string)tv.Value == value);
        }

        public static bool ContainsXData(Transaction trans, ObjectId id, string regAppName, string value) =>
            ContainsXData(trans.GetObject(id, OpenMode.ForRead), regAppName, value);

        /// <summary>SetXData as an extension of the entity.</summary>
        public static void SetXData(this Entity entity, Transaction trans, Database db, string regAppName, string value) =>
            SetXData(trans, db, entity, regAppName, value);
    }
}
