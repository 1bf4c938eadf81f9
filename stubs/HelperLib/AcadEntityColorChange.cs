// Stand-in for the maker's helper library (CKB), written from its callers: recolouring a block
// reference, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadEntity
{
    public static class AcadEntityColorChange
    {
        /// <summary>Gives the block reference and its attributes the colour, in the caller's transaction.</summary>
        public static void ChangeColorOfBlockReference(Transaction trans, BlockReference blockReference, Color color)
        {
            blockReference.UpgradeOpen();
            blockReference.Color = color;
            foreach (ObjectId attributeId in blockReference.AttributeCollection)
            {
                Entity attribute = (Entity)trans.GetObject(attributeId, OpenMode.ForWrite);
                attribute.Color = color;
            }
        }
    }
}
