// Stand-in for the maker's helper library (CKB), written from its callers: drawing files (opened
// in the editor, read into a side database, inserted as a block, or written from a part of a
// drawing), on the host API. Not the maker's code.
using System;
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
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

        /// <summary>Writes copies of the entities, with the blocks, layers, linetypes and applications they use, to a new drawing file.</summary>
        public static void ObjectIdsSaveAsDwgFile(Database db, ObjectIdCollection objectIds, string dwgFilePath)
        {
            SaveAsDwgFile(db, objectIds, dwgFilePath, DwgVersion.AC1027);
        }

        /// <summary>The same, in the host's current drawing version.</summary>
        public static void ObjectIdsSaveAsDwgFileForCurrentVersion(Database db, ObjectIdCollection objectIds, string dwgFilePath)
        {
            SaveAsDwgFile(db, objectIds, dwgFilePath, DwgVersion.Current);
        }

        private static void SaveAsDwgFile(Database db, ObjectIdCollection objectIds, string dwgFilePath, DwgVersion version)
        {
            using (Database target = db.Wblock(objectIds, Point3d.Origin))
            {
                target.SaveAs(dwgFilePath, version);
            }
        }

        /// <summary>Reads the drawing file into a side database that the caller owns; null when it cannot be read.</summary>
        public static Database GetDwgFileAsDatabase(string dwgFilePath)
        {
            Database db = new Database(false, true);
            try
            {
                db.ReadDwgFile(dwgFilePath, FileShare.Read, true, null);
                return db;
            }
            catch (Exception)
            {
                db.Dispose();
                return null;
            }
        }

        /// <summary>Opens the drawing in the editor and makes it the active document.</summary>
        public static void OpenDwgFile(string dwgFilePath)
        {
            Application.DocumentManager.Open(dwgFilePath, false);
        }
    }
}
