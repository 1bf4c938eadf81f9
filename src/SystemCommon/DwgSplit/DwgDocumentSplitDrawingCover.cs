/*
 * Writes each cover block reference to its own DWG file in the given folder. Only the block
 * reference itself is saved, unlike frames, whose contents are gathered by a window selection. The
 * file name is a fixed prefix plus the object id's text, so it depends on the id rather than on
 * anything inside the cover. An empty collection writes no files, and the first failure stops the
 * loop and is rethrown with a prefixed message.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    class DwgDocumentSplitDrawingCover
    {
        public static void ToFolder(Database db, ObjectIdCollection srcObjectIdCollection, string docFolderPath)
        {
            try
            {
                foreach (ObjectId objId in srcObjectIdCollection)
                {
                    string drawingCoverFileName = "图纸封面-" + objId.ToString();
                    
                    ObjectIdCollection targetObjectIdCollection = new ObjectIdCollection();
                    targetObjectIdCollection.Add(objId);

                    string extention = ".dwg";
                    string fileNameWithoutExtention = drawingCoverFileName;
                    string dwgFileWithExtensionPath = docFolderPath + "\\" + fileNameWithoutExtention + extention;

                    AcadDwgFile.ObjectIdsSaveAsDwgFile(db, targetObjectIdCollection, dwgFileWithExtensionPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("分割图纸封面出错：" + ex.Message);
            }
        }
    }
}
