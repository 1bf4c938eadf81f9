// Replacement for the helper library's DirectoryHelper, written from its callers: deletes a folder.
using System.IO;

namespace CKB.DotNet.CSharpLib.DirectoryHandler
{
    public static class DirectoryHelper
    {
        /// <summary>Deletes the folder with everything in it; a folder that is not there is left so.</summary>
        public static void DeleteDirectory(string folderPath)
        {
            if (Directory.Exists(folderPath)) Directory.Delete(folderPath, true);
        }
    }
}
