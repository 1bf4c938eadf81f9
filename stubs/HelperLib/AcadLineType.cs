// Stand-in for the maker's helper library (CKB), written from its callers: linetypes, on the host
// API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.Symbol
{
    public static class AcadLineType
    {
        /// <summary>Whether the database holds the linetype.</summary>
        public static bool ContainLineType(Database db, string lineTypeName)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LinetypeTable linetypeTable = (LinetypeTable)trans.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                return linetypeTable.Has(lineTypeName);
            }
        }
    }
}
