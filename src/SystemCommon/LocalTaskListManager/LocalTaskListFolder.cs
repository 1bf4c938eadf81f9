/*
 * Resolves, and on request creates, the local folders of one task under the configured workspace.
 * Every path starts from GetDanJuFolderPath, which combines the folder returned by
 * WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml with the task folder name fixed by a constructor.
 * The other getters append a fixed subfolder name to that path, and each Create method passes the
 * matching getter's result to Directory.CreateDirectory. Fields are only set in the constructors,
 * so the methods can be called in any order, and each call queries WorkSpaceSetConfig again.
 */
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager
{
	/// <summary>
	/// 处理本地任务列表的文件夹
	/// </summary>
	public class LocalTaskListFolder
	{
		private string m_DanJuBianHao = string.Empty;
		private string m_XiangMuBianHao = string.Empty;
		private string m_XiangMuMingCheng = string.Empty;
		private string m_XiangMuZhangHao = string.Empty;
		/// <summary>
		/// Name of the task folder directly under the workspace folder; every path this class
		/// returns is built from it.
		/// </summary>
		private string m_DanJuFolderName = string.Empty;
		
		public LocalTaskListFolder(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuZhangHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuZhangHao = myXiangMuZhangHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			// ("D1","P2","A9","Name") gives "D1_P2_A9_Name", while the three-argument constructor
			// gives "D1_P2_Name" for the same task, so the code that creates folders and the code
			// that reads them must use the same form.
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuZhangHao,myXiangMuMingCheng);
		}

		public LocalTaskListFolder(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuMingCheng);
		}
		
		public LocalTaskListFolder(string myDanJuFolderName)
		{
			m_DanJuFolderName = myDanJuFolderName;
		}

		/// <summary>
		/// 获取单据文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetDanJuFolderPath()
		{
			string TaskListInfoFilePath = WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml();
			// Path.Combine supplies the separator here, whereas the subfolder getters below join
			// with a literal backslash.
			string TaskListInfoFolderPath = Path.Combine(TaskListInfoFilePath,m_DanJuFolderName);
			return TaskListInfoFolderPath;
		}
		
		/// <summary>
		/// 创建任务文件夹
		/// </summary>
		public void CreateNewDanJuFolder()
		{
			string TaskListFolderPath = GetDanJuFolderPath();
			// CreateDirectory also creates any missing parent folders and does nothing if the
			// folder already exists, so every Create method here can be called repeatedly.
			Directory.CreateDirectory(TaskListFolderPath);
		}

		/// <summary>
		/// 获取存放分割后的dwg文件的文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetDwgSplitBaseFolderPath()
		{
			string TaskListInfoFilePath = GetDanJuFolderPath();
			// For workspace "W" and task "D1_P2_Name" this gives "W\D1_P2_Name\DWG分割图"; the
			// hard-coded backslash makes these Windows-style paths.
			string TaskDwgSplitFolderPath = TaskListInfoFilePath + @"\" + "DWG分割图";
			return TaskDwgSplitFolderPath;
		}

		/// <summary>
		/// 创建存放分割后的dwg文件的文件夹
		/// </summary>
		public void CreateDwgSplitBaseFolder()
		{
			string TaskDwgSplitFolderPath = GetDwgSplitBaseFolderPath();
			// Creating a subfolder this way also creates the task folder if it is missing, so
			// CreateNewDanJuFolder need not be called first.
			Directory.CreateDirectory(TaskDwgSplitFolderPath);
		}
		
		/// <summary>
		/// 获取存放分割后的pdf文件的文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetPdfSplitBaseFolderPath()
		{
			string TaskListInfoFilePath = GetDanJuFolderPath();
			string TaskPdfSplitFolderPath = TaskListInfoFilePath + @"\" + "PDF分割图";
			return TaskPdfSplitFolderPath;
		}
		
		/// <summary>
		/// 创建存放分割后的pdf文件的文件夹
		/// </summary>
		public void CreatePdfSplitBaseFolder()
		{
			string TaskPdfSplitFolderPath = GetPdfSplitBaseFolderPath();
			Directory.CreateDirectory(TaskPdfSplitFolderPath);
		}
		
		/// <summary>
		/// 获取存放历史设计图的文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetHistoryDesignBaseFolderPath()
		{
			string TaskListInfoFilePath = GetDanJuFolderPath();
			string HistoryDesignFolderPath = TaskListInfoFilePath + @"\" + "设计图(历史)";
			return HistoryDesignFolderPath;
		}
		
		/// <summary>
		/// 创建存放历史设计图的文件夹
		/// </summary>
		public void CreateHistoryDesignBaseFolderPath()
		{
			string HistoryDesignFolderPath = GetHistoryDesignBaseFolderPath();
			Directory.CreateDirectory(HistoryDesignFolderPath);
		}

		/// <summary>
		/// 获取存放历史分割dwg文件的文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetHistoryDwgSplitBaseFolderPath()
		{
			// The suffix is appended to the whole path with no separator, so the result is a
			// sibling "DWG分割图(历史)" in the task folder rather than a folder inside the split
			// folder.
			string myTaskDwgSplitFolderPath = GetDwgSplitBaseFolderPath()+ "(历史)";
			return myTaskDwgSplitFolderPath;
		}

		/// <summary>
		/// 创建存放历史分割dwg文件的文件夹
		/// </summary>
		public void CreateHistoryDwgSplitBaseFolder()
		{
			string myTaskDwgSplitFolderPath = GetHistoryDwgSplitBaseFolderPath();
			Directory.CreateDirectory(myTaskDwgSplitFolderPath);
		}

		/// <summary>
		/// 获取dwg文件比较的当前图纸文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetCurrentDwgComparerResultBaseFolderPath()
		{
			string myTaskListInfoFilePath = GetDanJuFolderPath();
			// The comparison folders are four separate siblings in the task folder, one for each
			// pairing of DWG or PDF with current or history.
			string myCurrentDwgComparerResultFolderPath = myTaskListInfoFilePath + @"\" + "图纸比较(当前DWG)";
			return myCurrentDwgComparerResultFolderPath;
		}
		
		/// <summary>
		/// 创建比较dwg文件比较的当前图纸文件夹
		/// </summary>
		public void CreateCurrentDwgComparerResultBaseFolder()
		{
			string myCurrentDwgComparerResultFolderPath = GetCurrentDwgComparerResultBaseFolderPath();
			Directory.CreateDirectory(myCurrentDwgComparerResultFolderPath);
		}

		/// <summary>
		/// 获取比较dwg文件比较的历史文件夹的路径
		/// </summary>
		/// <returns></returns>
		public string GetHistoryDwgComparerResultBaseFolderPath()
		{
			string myTaskListInfoFilePath = GetDanJuFolderPath();
			string myHistoryDwgComparerResultFolderPath = myTaskListInfoFilePath + @"\" + "图纸比较(历史DWG)";
			return myHistoryDwgComparerResultFolderPath;
		}
		
		/// <summary>
		/// 创建比较dwg文件比较的历史图纸文件夹
		/// </summary>
		public void CreateHistoryDwgComparerResultBaseFolder()
		{
			string myHistoryDwgComparerResultFolderPath = GetHistoryDwgComparerResultBaseFolderPath();
			Directory.CreateDirectory(myHistoryDwgComparerResultFolderPath);
		}
		
		public string GetCurrentPdfCompareResultBaseFolderPath()
		{
			string myTaskListInfoFilePath = GetDanJuFolderPath();
			// The PDF comparison getters follow the same pattern as the DWG ones, differing only
			// in the fixed folder name.
			string myCurrentPdfCompareResultFolderPath = myTaskListInfoFilePath + @"\" + "图纸比较(当前PDF)";
			return myCurrentPdfCompareResultFolderPath;
		}
		
		public void CreateCurrentPdfCompareResultBaseFolder()
		{
			string myCurrentPdfCompareResultFolderPath = GetCurrentPdfCompareResultBaseFolderPath();
			Directory.CreateDirectory(myCurrentPdfCompareResultFolderPath);
		}
		
		public string GetHistoryPdfCompareResultBaseFolderPath()
		{
			string myTaskListInfoFilePath = GetDanJuFolderPath();
			string myHistoryPdfCompareResultFolderPath = myTaskListInfoFilePath + @"\" + "图纸比较(历史PDF)";
			return myHistoryPdfCompareResultFolderPath;
		}
		
		public void CreateHistoryPdfCompareResultBaseFolder()
		{
			string myHistoryPdfCompareResultFolderPath = GetHistoryPdfCompareResultBaseFolderPath();
			Directory.CreateDirectory(myHistoryPdfCompareResultFolderPath);
		}
	}
}
