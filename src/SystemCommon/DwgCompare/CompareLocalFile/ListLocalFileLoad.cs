/*
 * Collects FileInfo lists of drawings or PDFs from local folders for the compare screens. Each
 * method returns an empty list when its folder does not exist. Otherwise it filters by extension,
 * compared in lower case, so .DWG and .Pdf match too. Three methods read only the files directly
 * inside one folder. The split loader instead reads the files one level down, inside each
 * immediate subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
/*************************************
 * 用来读取本地文件
 *************************************/
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile
{
    internal class ListLocalFileLoad
    {
        /// <summary>
        /// 设计文件的列表
        /// </summary>
        /// <param name="danJuFolderPath"></param>
        /// <returns></returns>
        public static List<FileInfo> LoadDesignFilesList(string danJuFolderPath)
        {
            List<FileInfo> fileInfoList = new List<FileInfo>();
            //单据文件夹存在，添加设计施工图
            if (Directory.Exists(danJuFolderPath))
            {
                // The folder is known to exist at this point, so CreateDirectory creates nothing
                // and simply returns its DirectoryInfo.
                DirectoryInfo directoryInfo = Directory.CreateDirectory(danJuFolderPath);
                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    // Extension is only the last suffix, so A-01.dwg.bak is skipped; files inside
                    // subfolders are not visited by this method.
                    if (string.Equals(fileInfo.Extension.ToLower(), ".dwg"))
                    {
                        fileInfoList.Add(fileInfo);
                    }
                }
            }

            return fileInfoList;
        }
        /// <summary>
        /// 拆分文件的列表
        /// </summary>
        /// <param name="splitFolderPath"></param>
        /// <returns></returns>
        public static List<FileInfo> LoadSplitDwgFilesList(string splitFolderPath)
        {
            List<FileInfo> fileInfoList = new List<FileInfo>();

            //拆分文件夹存在，添加各子文件夹中的图纸
            if (Directory.Exists(splitFolderPath))
            {
                DirectoryInfo splitCompanyFolder = Directory.CreateDirectory(splitFolderPath);
                // Only immediate subfolders are scanned, so files lying directly in
                // splitFolderPath and anything two levels down are not collected. Results from all
                // subfolders are appended into one list in enumeration order.
                foreach (DirectoryInfo directoryInfo in splitCompanyFolder.GetDirectories())
                {                    
                    foreach (FileInfo dwgFileInfo in directoryInfo.GetFiles())
                    {
                        if (string.Equals(dwgFileInfo.Extension.ToLower(), ".dwg"))
                        {
                            fileInfoList.Add(dwgFileInfo);
                        }
                    }
                }
            }

            return fileInfoList;
        }
        /// <summary>
        /// 比较图纸的列表
        /// </summary>
        /// <param name="danJuFolderPath"></param>
        /// <returns></returns>
        public static List<FileInfo> LoadCompareDwgFilesList(string danJuFolderPath)
        {
            List<FileInfo> fileInfoList = new List<FileInfo>();

            //单据文件夹存在，添加比较图纸
            if (Directory.Exists(danJuFolderPath))
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(danJuFolderPath);
                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    if (string.Equals(fileInfo.Extension.ToLower(), ".dwg"))
                    {
                        fileInfoList.Add(fileInfo);
                    }
                }
            }

            return fileInfoList;
        }
        /// <summary>
        /// 比较PDF的列表
        /// </summary>
        /// <param name="danJuFolderPath"></param>
        /// <returns></returns>
        public static List<FileInfo> LoadComparePdfFilesList(string danJuFolderPath)
        {
            List<FileInfo> fileInfoList = new List<FileInfo>();
            //单据文件夹存在，添加PDF文件
            if (Directory.Exists(danJuFolderPath))
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(danJuFolderPath);
                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    if (string.Equals(fileInfo.Extension.ToLower(), ".pdf"))
                    {
                        fileInfoList.Add(fileInfo);
                    }
                }
            }

            return fileInfoList;
        }
    }
}
