// Stand-in for the maker's helper library (CKB), written from its callers: adding entities to the
// drawing, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadEntity
{
    public static class AcadAddEntity
    {
        /// <summary>Appends the entity to the database's current space (model space or the current layout).</summary>
        public static ObjectId ToCurrentSpace(Transaction trans, Database db, Entity entity)
        {
            BlockTableRecord space = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
            ObjectId id = space.AppendEntity(entity);
            trans.AddNewlyCreatedDBObject(entity, true);
            return id;
        }
    }
}
