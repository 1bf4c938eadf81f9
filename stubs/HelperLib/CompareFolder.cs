// Replacement for the helper library's CompareFolder, written from its callers: the names of the
// subfolders that are in both folders, only in the current one, or only in the history one.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CKB.DotNet.CSharpLib.Compare
{
    public class CompareFolder
    {
        private readonly List<string> history;
        private readonly List<string> current;

        public CompareFolder(string historyFolderPath, string currentFolderPath)
        {
            history = CompareFile.Names(historyFolderPath, Directory.GetDirectories);
            current = CompareFile.Names(currentFolderPath, Directory.GetDirectories);
        }

        public List<string> GetSubSameFolderNames() => current.Intersect(history).ToList();

        public List<string> GetSubNewingFolders() => current.Except(history).ToList();

        public List<string> GetSubMissingFolders() => history.Except(current).ToList();
    }
}
