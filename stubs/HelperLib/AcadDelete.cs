// Stand-in for the maker's helper library (CKB), written from its callers: erasing entities, on
// the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadEntity
{
    public static class AcadDelete
    {
        public static void DeleteEntitysInDatabase(Transaction trans, Database db, ObjectIdCollection ids)
        {
            foreach (ObjectId id in ids)
            {
                trans.GetObject(id, OpenMode.ForWrite).Erase();
            }
        }

        /// <summary>The same in a transaction of its own.</summary>
        public static void DeleteEntitysInDatabase(Database db, ObjectIdCollection ids)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                DeleteEntitysInDatabase(trans, db, ids);
                trans.Commit();
            }
        }
    }
}
