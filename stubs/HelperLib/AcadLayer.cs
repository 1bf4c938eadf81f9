// Stand-in for the maker's helper library (CKB), written from its callers: layers, on the host
// API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.Symbol
{
    public static class AcadLayer
    {
        /// <summary>Adds the layer when the database lacks it.</summary>
        public static void CreateNewLayer(Transaction trans, Database db, string layerName)
        {
            LayerTable layerTable = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
            if (layerTable.Has(layerName)) return;
            layerTable.UpgradeOpen();
            LayerTableRecord layer = new LayerTableRecord();
            layer.Name = layerName;
            layerTable.Add(layer);
            trans.AddNewlyCreatedDBObject(layer, true);
        }

        /// <summary>The same in a transaction of its own.</summary>
        public static void CreateNewLayer(Database db, string layerName)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                CreateNewLayer(trans, db, layerName);
                trans.Commit();
            }
        }
    }
}
