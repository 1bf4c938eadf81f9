/*
 * Builds and creates the local folder tree for one work item. The item folder is named from the
 * constructor arguments and sits under a root path read from WorkSpaceSetConfig, with fixed-name
 * subfolders for DWG and PDF split output and for history and comparison results. The constructors
 * only store strings, and nothing touches the disk until a path property is read. Every getter
 * recomputes its path from scratch, re-reading the configured root each time. All of them go
 * through DanJuFolderPath, which creates the item folder on each read.
 */
using System.IO;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.LocalWorkListManager
{
    /// <summary>
    /// 本地工作表类
    /// </summary>
    public class LocalWorkList
    {
        string m_DanJuBianHao = string.Empty;      //单据编号
        string m_XiangMuBianHao = string.Empty;      //项目编号
        string m_XiangMuMingCheng = string.Empty;    //项目名称
        string m_XiangMuZhangHao = string.Empty;     //项目账号

        /// <summary>
        /// This is the only field the path properties read. If it stays empty, paths resolve
        /// directly under the configured root.
        /// </summary>
        string m_DanJuFolderName = string.Empty;     //单据对应的文件夹名称

        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalWorkList(string myDanJuFolderName)
        {
            // Takes a ready folder name and leaves the other fields empty.
            m_DanJuFolderName = myDanJuFolderName;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalWorkList(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;

            // The three values are joined with underscores: "D1", "P2", "N3" give "D1_P2_N3".
            m_DanJuFolderName = LocalWorkListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalWorkList(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;

            // Four-part form, with m_XiangMuZhangHao placed third: "D1_P2_A9_N3".
            m_DanJuFolderName = LocalWorkListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }


        /// <summary>
        /// 单据对应本地文件夹路径
        /// </summary>
        public string DanJuFolderPath
        {
            get
            {
                //指定工作控件根文件夹路径(xml读取)
                string workSpaceRootFolderPath = WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml();

                //单据文件夹路径
                string danJuFolderPath = Path.Combine(workSpaceRootFolderPath, m_DanJuFolderName);

                // Directory.CreateDirectory also creates missing parent folders and does nothing
                // if the folder already exists, so repeated reads do not fail.
                Directory.CreateDirectory(danJuFolderPath);

                return danJuFolderPath;
            }

        }


        /// <summary>
        /// DWG分割图文件夹路径
        /// </summary>
        public string DWGSplitFolderPath
        {
            get
            {
                // Reading DanJuFolderPath here creates the item folder before this subfolder is
                // created.
                string dwgSplitFolderPath = Path.Combine(DanJuFolderPath, @"DWG分割图");

                Directory.CreateDirectory(dwgSplitFolderPath);

                return dwgSplitFolderPath;


            }
        }


        /// <summary>
        /// PDF分割图文件夹路径
        /// </summary>
        public string PDFSplitFolderPath
        {
            get
            {
                string pdfSplitFolderPath = Path.Combine(DanJuFolderPath, @"PDF分割图");

                // Created on read like the DWG split folder, so callers can write files into it
                // straight away.
                Directory.CreateDirectory(pdfSplitFolderPath);

                return pdfSplitFolderPath;
            }
        }


        /// <summary>
        /// DWG设计图(历史)文件夹路径
        /// </summary>
        public string DWGDesignHistoryVersionFolderPath
        {
            get
            {
                string dwgDesignHistoryVersionFolderPath = Path.Combine(DanJuFolderPath, @"设计图(历史)");

                // This getter creates the item folder through DanJuFolderPath but not this
                // subfolder. Callers that write here must create it themselves.
                return dwgDesignHistoryVersionFolderPath;
            }
        }

       
        /// <summary>
        /// DWG比较结果(当前DWG)文件夹路径
        /// </summary>
        public string DWGCurrentCompareResultFolderPath
        {
            get
            {
                // This folder is also not created on read, and the same holds for the other two
                // comparison folders below.
                string dwgCurrentCompareResultFolderPath = Path.Combine(DanJuFolderPath, @"图纸比较(当前DWG)");

                return dwgCurrentCompareResultFolderPath;
            }
        }


        /// <summary>
        /// DWG比较结果(历史DWG)文件夹路径
        /// </summary>
        public string DWGHistoryCompareResultFolderPath
        {
            get
            {
                string dwgHistoryCompareResultFolderPath = Path.Combine(DanJuFolderPath, @"图纸比较(历史DWG)");

                return dwgHistoryCompareResultFolderPath;
            }
        }


        /// <summary>
        /// PDF比较结果(当前PDF)文件夹路径
        /// </summary>
        public string PDFCurrentCompareResultFolderPath
        {
            get
            {
                string pdfCurrentCompareResultFolderPath = Path.Combine(DanJuFolderPath, @"图纸比较(当前PDF)");

                return pdfCurrentCompareResultFolderPath;
            }
        }


        /// <summary>
        /// PDF比较结果(历史PDF)文件夹路径
        /// </summary>
        public string PDFHistoryCompareResultFolderPath
        {
            get
            {
                string pdfHistoryCompareResultFolderPath = Path.Combine(DanJuFolderPath, @"图纸比较(历史PDF)");

                return pdfHistoryCompareResultFolderPath;
            }
        }
    }
}
