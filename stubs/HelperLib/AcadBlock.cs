// Stand-in for the maker's helper library (CKB), written from its callers: block definitions by
// name, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.Block
{
    public static class AcadBlock
    {
        /// <summary>The block definition with this name, or ObjectId.Null when the database has none.</summary>
        public static ObjectId BlockExists(Transaction trans, Database db, string blockName)
        {
            BlockTable blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
            return blockTable.Has(blockName) ? blockTable[blockName] : ObjectId.Null;
        }

        public static ObjectId BlockExists(Database db, string blockName)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ObjectId blockId = BlockExists(trans, db, blockName);
                trans.Commit();
                return blockId;
            }
        }
    }
}
