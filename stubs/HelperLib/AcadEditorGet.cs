// Stand-in for the maker's helper library (CKB), written from its callers: prompts in the active
// document's editor, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.EditorInput;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadEditor
{
    public static class AcadEditorGet
    {
        public static PromptPointResult GetPoint(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            return ed.GetPoint(new PromptPointOptions(message));
        }
    }
}
