// Stand-in for the maker's helper library (CKB), written from its callers: drawing files (opened
// in the editor, or read into a side database and inserted as a block), on the host API. Not the
// maker's code.
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace CKB.DotNet.ZwCAD.CSharpLib.DwgFile
{
    public static class AcadDwgFile
    {
        /// <summary>Defines the block named after the file (without folder and extension) from the file's model space; returns the block's id.</summary>
        public static ObjectId InsertDwgFileAsBlock(string dwgFilePath, Database db)
        {
            // Callers build paths with '\', which is a separator on the host's system.
            string blockName = Path.GetFileNameWithoutExtension(dwgFilePath.Replace('\\', Path.DirectorySeparatorChar));
            using (Database source = new Database(false, true))
            {
                source.ReadDwgFile(dwgFilePath, FileShare.Read, true, null);
                return db.Insert(blockName, source, false);
            }
        }

        /// <summary>Opens the drawing in the editor and makes it the active document.</summary>
        public static void OpenDwgFile(string dwgFilePath)
        {
            Application.DocumentManager.Open(dwgFilePath, false);
        }
    }
}
