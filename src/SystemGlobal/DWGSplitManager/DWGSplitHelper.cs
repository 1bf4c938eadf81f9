/*
 * Splits a drawing's model space into separate DWG files, one file per recognised block reference.
 * ToFolder walks the block table in one transaction, skips paper-space layouts, and in model space
 * sorts each BlockReference by its layer. References on "标准图框" and "材料汇总表" are named from tuHao
 * and ShuoMingNeiRong, read through DrawingFrameBlockReference. References on "图纸目录" and "图纸封面"
 * are named from a fixed prefix plus the entity's ObjectId text. Every name is checked by
 * GetFileNameInvalidCharStringBuilder, and one bad name aborts the split with an exception.
 * Standard frames go to SplitBlockReferenceHelper.SplitBlockReferenceAndWindowEntity, and the
 * other three kinds go to SplitBlockReference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.BlockReferenceManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGSplitManager
{
    /// <summary>
    /// Stateless; each ToFolder call opens and commits its own transaction on the given document's
    /// database.
    /// </summary>
    public class DWGSplitHelper
    {
        /// <summary>
        /// 分图
        /// </summary>
        /// <param name="doc">图形文档</param>
        /// <param name="outPutFolderPath">输出路径</param>
        public static void ToFolder(Document doc, string outPutFolderPath)
        {
            //图形数据库
            Database db = doc.Database;

            //当前编辑器
            Editor ed = doc.Editor;

            //启动事务处理
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                //打开块表
                BlockTable blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                //遍历块表
                foreach (ObjectId blockTableId in blockTable)
                {
                    // Only layout records are looked at, and of those only model space is
                    // searched; paper-space layouts fall into an empty branch. So frames placed on
                    // sheets are not split here, whereas PDFCompareResultSplitHelper searches
                    // every layout.
                    BlockTableRecord blockTableRecord = trans.GetObject(blockTableId, OpenMode.ForRead) as BlockTableRecord;

                    //寻找布局空间
                    if (blockTableRecord.IsLayout == true)
                    {
                        //判断布局是否是模型空间
                        #region
                        if (SymbolUtilityServices.IsBlockModelSpaceName(blockTableRecord.Name) == true)
                        {
                            //遍历布局中的对象
                            foreach (ObjectId entityId in blockTableRecord)
                            {
                                // Exact-type comparison, so objects whose class derives from
                                // BlockReference are not split.
                                Entity entity = trans.GetObject(entityId, OpenMode.ForRead) as Entity;

                                //判断图纸中的对象是否是块参照
                                if (entity.GetType() == typeof(BlockReference))
                                {
                                    //获取对象，类型转换
                                    BlockReference blockReference = trans.GetObject(entityId, OpenMode.ForRead) as BlockReference;

                                    //如果块参照不为空
                                    if (blockReference != null)
                                    {
                                        //判断图层名称是否是标准图框
                                        if (string.Equals(blockReference.Layer, "标准图框") == true)
                                        {
                                            //图幅文件
                                            #region
                                            //创建代表标准图框的块参照类的对象
                                            DrawingFrameBlockReference newBlockReference = new DrawingFrameBlockReference(trans, entityId);

                                            //创建图册名称
                                            string tuCeMingCheng = newBlockReference.ShuoMingNeiRong;

                                            //图号
                                            string tuHao = newBlockReference.TuHao;

                                            //创建分割图纸的文件名称
                                            string tuHaoTuCeName = tuHao + "-" + tuCeMingCheng;
                                            // With tuHao A-01 and ShuoMingNeiRong Plan this gives
                                            // A-01-Plan.dwg, and a null ShuoMingNeiRong gives
                                            // A-01-.dwg.
                                            string tuHaoTuCeFileName = tuHaoTuCeName + ".dwg";

                                            //确定文件名是否合法
                                            StringBuilder invalidCharStringBuilder = GetFileNameInvalidCharStringBuilder(tuHaoTuCeFileName);
                                            // A bad name throws out of the loop: references after
                                            // it are not processed, trans.Commit is never reached,
                                            // and the using block disposes the transaction without
                                            // committing it.
                                            if(invalidCharStringBuilder.Length!=0)
                                            {
                                                // The message lists each offending character
                                                // followed by a space; for example, A/01-Plan.dwg
                                                // reports "/ ".
                                                throw new Exception(tuHaoTuCeFileName + "有非法字符:" + invalidCharStringBuilder.ToString());
                                            }

                                            //分割块参照到文件夹
                                            SplitBlockReferenceHelper.SplitBlockReferenceAndWindowEntity(trans, db, ed, blockReference, "标准图框-外图框",outPutFolderPath, tuHaoTuCeFileName);
                                            #endregion
                                        }

                                        //判断图层名称是否是材料汇总表
                                        else if (string.Equals(blockReference.Layer, "材料汇总表") == true)
                                        {
                                            //材料汇总表文件
                                            #region

                                            //创建代表标准框的块参照类的对象
                                            DrawingFrameBlockReference newBlockReference = new DrawingFrameBlockReference(trans, entityId);

                                            //创建图册名称
                                            string tuCeMingCheng = newBlockReference.ShuoMingNeiRong;

                                            //图号
                                            string tuHao = newBlockReference.TuHao;

                                            //创建分割图纸的文件名称
                                            string tuHaoTuCeName = tuHao + "-" + tuCeMingCheng;
                                            // Named the same way as the frame branch, but split
                                            // with SplitBlockReference, which takes only the
                                            // database, the reference, the folder and the file
                                            // name.
                                            string tuHaoTuCeFileName = tuHaoTuCeName + ".dwg";

                                            //确定文件名是否合法
                                            StringBuilder invalidCharStringBuilder = GetFileNameInvalidCharStringBuilder(tuHaoTuCeFileName);
                                            if (invalidCharStringBuilder.Length != 0)
                                            {
                                                throw new Exception(tuHaoTuCeFileName + "有非法字符:" + invalidCharStringBuilder.ToString());
                                            }

                                            //分割块参照到文件夹
                                            SplitBlockReferenceHelper.SplitBlockReference(db, blockReference, outPutFolderPath, tuHaoTuCeFileName);
                                            #endregion
                                        }

                                        //判断图层名称是否是图纸目录
                                        else if (string.Equals(blockReference.Layer, "图纸目录") == true)
                                        {
                                            //图纸目录文件
                                            #region
                                            //图号
                                            string tuHao = "图纸目录-" + entityId.ToString();

                                            //创建分割图纸的文件名称
                                            string tuHaoTuCeName = tuHao;
                                            // Here the name does not come from block attributes
                                            // but from the prefix plus the entity's ObjectId text,
                                            // so several 图纸目录 references in one drawing each get
                                            // their own file.
                                            string tuHaoTuCeFileName = tuHaoTuCeName + ".dwg";

                                            //确定文件名是否合法
                                            StringBuilder invalidCharStringBuilder = GetFileNameInvalidCharStringBuilder(tuHaoTuCeFileName);
                                            if (invalidCharStringBuilder.Length != 0)
                                            {
                                                throw new Exception(tuHaoTuCeFileName + "有非法字符:" + invalidCharStringBuilder.ToString());
                                            }

                                            //分割块参照到文件夹
                                            SplitBlockReferenceHelper.SplitBlockReference(db, blockReference, outPutFolderPath, tuHaoTuCeFileName);
                                            #endregion
                                        }

                                        //判断图层名称是否是图册封面
                                        else if (string.Equals(blockReference.Layer, "图纸封面") == true)
                                        {
                                            //图纸封面文件
                                            #region
                                            //图号
                                            string tuHao = "图纸封面-" + entityId.ToString();

                                            //创建分割图纸的文件名称
                                            string tuHaoTuCeName = tuHao;
                                            // Same naming scheme as the 图纸目录 branch, with the
                                            // prefix "图纸封面-".
                                            string tuHaoTuCeFileName = tuHaoTuCeName + ".dwg";

                                            //确定文件名是否合法
                                            StringBuilder invalidCharStringBuilder = GetFileNameInvalidCharStringBuilder(tuHaoTuCeFileName);
                                            if (invalidCharStringBuilder.Length != 0)
                                            {
                                                throw new Exception(tuHaoTuCeFileName + "有非法字符:" + invalidCharStringBuilder.ToString());
                                            }

                                            //分割块参照到文件夹
                                            SplitBlockReferenceHelper.SplitBlockReference(db, blockReference, outPutFolderPath, tuHaoTuCeFileName);
                                            #endregion

                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        else if (SymbolUtilityServices.IsBlockPaperSpaceName(blockTableRecord.Name) == true)
                        {
                            //如果是图纸空间，则不做操作
                        }
                    }
                }


                //提交事务
                trans.Commit();

            }
        }

        /// <summary>
        /// 获取文件名中的非法字符
        /// </summary>
        /// <param name="myFileName">文件名</param>
        /// <returns>文件名中的非法字符</returns>
        private static StringBuilder GetFileNameInvalidCharStringBuilder(string myFileName)
        {
            //非法字符集合
            List<char> invalidCharList = new List<char>();

            StringBuilder invalidCharAllStringBuilder = new StringBuilder();

            // The set comes from Path.GetInvalidFileNameChars on every call, so the check follows
            // whatever set the running platform reports.
            foreach (char charItem in System.IO.Path.GetInvalidFileNameChars())
            {
                invalidCharList.Add(charItem);
                invalidCharAllStringBuilder.Append(charItem);
                invalidCharAllStringBuilder.Append("\n");
            }

            //确定文件名是否合法
            StringBuilder invalidCharStringBuilder = new StringBuilder();
            // The name is lower-cased before the check, and none of the platform's invalid
            // characters are letters, so lower-casing does not change which ones are found. Each
            // occurrence is reported: a:b:c yields ": : ".
            foreach (char charItem in myFileName.ToLower().ToCharArray())
            {
                if (invalidCharList.Contains(charItem) == true)
                {
                    invalidCharStringBuilder.Append(charItem);
                    invalidCharStringBuilder.Append(" ");
                }
            }

            // An empty builder means the name passed; callers test only its Length.
            return invalidCharStringBuilder;
        }
    }
}
