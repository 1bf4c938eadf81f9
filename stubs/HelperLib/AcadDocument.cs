// Stand-in for the maker's helper library (CKB), written from its callers: saving and closing the
// open documents, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.ApplicationServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadDocument
{
    public static class AcadDocument
    {
        /// <summary>Saves every drawing that has a file and closes it; a new drawing never saved has no file to save to and stays open.</summary>
        public static void SaveAndCloseDocuments()
        {
            foreach (Document doc in Application.DocumentManager)
            {
                if (doc.IsNamedDrawing) SaveAndCloseDocument(doc);
            }
        }

        /// <summary>Saves the drawing to its file and closes it.</summary>
        public static void SaveAndCloseDocument(Document doc)
        {
            doc.CloseAndSave(doc.Name);
        }
    }
}
