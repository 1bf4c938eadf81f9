/*
 * Writes each drawing-list block reference to its own DWG file in the given folder, named with a
 * fixed prefix and the object id's text. Only the block reference itself is saved. An empty
 * collection writes no files, and the first failure stops the loop and is rethrown with a prefixed
 * message.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    class DwgDocumentSplitDrawingList
    {
        public static void ToFolder(Database db, ObjectIdCollection srcObjectIdCollection, string docFolderPath)
        {
            try
            {
                foreach (ObjectId objId in srcObjectIdCollection)
                {
                    ObjectIdCollection targetObjectIdCollection = new ObjectIdCollection();
                    targetObjectIdCollection.Add(objId);

                    string extention = ".dwg";
                    string fileNameWithoutExtention = "图纸目录-" + objId.ToString();
                    string dwgFileWithExtensionPath = docFolderPath + "\\" + fileNameWithoutExtention + extention;

                    AcadDwgFile.ObjectIdsSaveAsDwgFile(db, targetObjectIdCollection, dwgFileWithExtensionPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("分割图纸目录出错：" + ex.Message);
            }
        }
    }
}
