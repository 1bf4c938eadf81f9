// Replacement for the helper library's CompareFile, written from its callers: the names of the files
// that are in both folders, only in the current one, or only in the history one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CKB.DotNet.CSharpLib.Compare
{
    public class CompareFile
    {
        private readonly List<string> history;
        private readonly List<string> current;

        public CompareFile(string historyFolderPath, string currentFolderPath)
        {
            history = Names(historyFolderPath, Directory.GetFiles);
            current = Names(currentFolderPath, Directory.GetFiles);
        }

        public List<string> GetSubSameFiles() => current.Intersect(history).ToList();

        public List<string> GetSubNewingFiles() => current.Except(history).ToList();

        public List<string> GetSubMissingFiles() => history.Except(current).ToList();

        /// <summary>The bare names of the entries of a folder, sorted; none when the folder is not there.</summary>
        internal static List<string> Names(string folderPath, Func<string, string[]> entries) =>
            Directory.Exists(folderPath) ? entries(folderPath).Select(Path.GetFileName).OrderBy(name => name).ToList() : new List<string>();
    }
}
