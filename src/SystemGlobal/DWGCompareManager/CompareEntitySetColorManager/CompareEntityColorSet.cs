/*
 * Sets one colour on an entity inside the caller's transaction, handing block references to a
 * library routine and recolouring anything else directly.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntitySetColorManager
{
    internal  class CompareEntityColorSet
    {
        public static void ChangeColorForEntity(ZwSoft.ZwCAD.DatabaseServices.Transaction trans, ZwSoft.ZwCAD.DatabaseServices.Entity ent, ZwSoft.ZwCAD.Colors.Color myColor)
        {
            if (ent != null)
            {
                // This is an exact type match, so classes derived from BlockReference take the
                // direct path below.
                if (ent.GetType() == typeof(ZwSoft.ZwCAD.DatabaseServices.BlockReference))
                {
                    ZwSoft.ZwCAD.DatabaseServices.BlockReference currentAllBlockReference = ent as ZwSoft.ZwCAD.DatabaseServices.BlockReference;
                    CKB.DotNet.ZwCAD.CSharpLib.CadEntity.AcadEntityColorChange.ChangeColorOfBlockReference(trans, currentAllBlockReference, myColor);
                }
                else
                {
                    // Callers open entities for read, so this switches the entity to write before
                    // the colour is set. The change lasts only if the caller commits.
                    ent.UpgradeOpen();
                    ent.Color = myColor;
                }
            }
        }
    }
}
