// Replacement for the helper library's FileConvert, written from its callers: writes bytes to a file and
// reads a file's bytes.
using System.IO;

namespace CKB.DotNet.CSharpLib.FileHandler
{
    public static class FileConvert
    {
        /// <summary>Writes the bytes to folder\fileName, replacing a file of that name.</summary>
        public static void BytesToFile(byte[] bytes, string folderPath, string fileName)
        {
            File.WriteAllBytes(Path.Combine(folderPath, fileName), bytes);
        }

        /// <summary>Writes the bytes to folder\name+extension (the extension with its dot), replacing a file of that name.</summary>
        public static void BytesToFile(byte[] bytes, string folderPath, string fileNameWithoutExtension, string extension)
        {
            BytesToFile(bytes, folderPath, fileNameWithoutExtension + extension);
        }

        /// <summary>The file's bytes; null when there is no such file (an empty path included).</summary>
        public static byte[] File2Bytes(string filePath)
        {
            return File.Exists(filePath) ? File.ReadAllBytes(filePath) : null;
        }
    }
}
