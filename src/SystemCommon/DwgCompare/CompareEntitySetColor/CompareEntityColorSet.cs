/*
 * Sets the color of one entity inside the caller's transaction, passing block references to a
 * library helper and writing the Color of other entities directly. A null entity is ignored.
 */
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntitySetColor
{
    class CompareEntityColorSet
    {
        public static void ChangeColorOfEntity(Transaction trans, Entity ent, Color myColor)
        {
            if (ent!=null)
            {
                // The exact type test means classes derived from BlockReference take the else
                // branch instead.
                if (ent.GetType()==typeof(BlockReference))
                {
                    var blk = ent as BlockReference;
                    AcadEntityColorChange.ChangeColorOfBlockReference(trans, blk, myColor);
                }
                else
                {
                    // UpgradeOpen switches the entity to write mode, so the entity must have been
                    // opened through a transaction that is still active.
                    ent.UpgradeOpen();
                    ent.Color = myColor;
                }
            }
        }
    }
}
