/*
 * Fills WinForms DataGridView controls with listings of one task's local files. Each constructor
 * fixes a task folder name in the same way as LocalFilesDelete, and each method resolves a folder
 * through a new LocalTaskListFolder, enumerates it and adds one row per matching file. The
 * design-file methods list .dxf or .dwg files sitting directly in the task folder; the split-file
 * methods walk each immediate subfolder of the DWG or PDF split folder and record the subfolder
 * name beside each file. Cells are addressed by column name, so each grid must already define the
 * columns a method writes to.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager
{
	/// <summary>
	/// 将本地任务文件夹中的文件加载到DataGridView上
	/// </summary>
	public class LocalFilesLoad
	{
		private string m_DanJuBianHao = string.Empty;
		private string m_XiangMuBianHao = string.Empty;
		private string m_XiangMuMingCheng = string.Empty;
		private string m_XiangMuZhangHao = string.Empty;
		/// <summary>
		/// Only this value is read by the load methods; it selects the task folder under the
		/// workspace.
		/// </summary>
		private string m_DanJuFolderName = string.Empty;
		
		public LocalFilesLoad(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuMingCheng);
		}
		
		public LocalFilesLoad(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuZhangHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuZhangHao = myXiangMuZhangHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuZhangHao,myXiangMuMingCheng);
		}
		
		public LocalFilesLoad(string myDanJuFolderName)
		{
			m_DanJuFolderName = myDanJuFolderName;
		}
		
		/// <summary>
		/// 将设计图加载到DataGridView上
		/// </summary>
		/// <param name="dgvDesignFiles"></param>
		public void LoadDxfFileToDataGridView(DataGridView dgvDesignFiles)
		{
			LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
			string myDanJuFolderPath = myLocalTaskListFolder.GetDanJuFolderPath();
			//加载dxf文件
			dgvDesignFiles.Rows.Clear();
			//遍历文件夹下的DXF文件
			if(Directory.Exists(myDanJuFolderPath))
			{
				// The folder is known to exist here, so CreateDirectory just returns a
				// DirectoryInfo for it; GetFiles is not recursive, so files in the split and
				// comparison subfolders are never listed.
				DirectoryInfo rootDir = Directory.CreateDirectory(myDanJuFolderPath);
				FileInfo[] fileInfoArr = rootDir.GetFiles();
				foreach(FileInfo fileInfo in fileInfoArr)
				{
					// Lower-casing makes the test case-insensitive: "Plan.DXF" matches, while
					// "plan.dxf.bak" does not, because its Extension is ".bak".
					if(string.Equals(fileInfo.Extension.ToLower(),".dxf"))
					{
						DataGridViewRow myRow = new DataGridViewRow();
						// Rows.Add returns the new row's index, used to address its cells; a
						// column name the grid lacks, such as my_DesignFilePath, makes the indexer
						// throw after the row has already been added.
						int rowIndex = dgvDesignFiles.Rows.Add(myRow);
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = fileInfo.Name;
						// ToString uses the current culture, so the displayed time format follows
						// the machine's settings.
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileCreateTime"].Value = fileInfo.CreationTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileLastWriteTime"].Value = fileInfo.LastWriteTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFilePath"].Value = fileInfo.FullName;
					}
				}
			}
		}
		
		/// <summary>
		/// 将设计图加载到DataGridView上
		/// </summary>
		/// <param name="dgvDesignFiles"></param>
		public void LoadDwgFilesToDataGridView(DataGridView dgvDesignFiles)
		{
			// Unlike the other methods, this one does not clear the grid first, so rows are
			// appended; calling it after LoadDxfFileToDataGridView leaves the DXF rows followed by
			// the DWG rows.
			LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
			string myDanJuFolderPath = myLocalTaskListFolder.GetDanJuFolderPath();
			//加载dwg文件
			//遍历文件夹下的DWG文件
			if(Directory.Exists(myDanJuFolderPath))
			{
				DirectoryInfo rootDir = Directory.CreateDirectory(myDanJuFolderPath);
				FileInfo[] fileInfoArr = rootDir.GetFiles();
				foreach(FileInfo fileInfo in fileInfoArr)
				{
					if(string.Equals(fileInfo.Extension.ToLower(),".dwg"))
					{
						DataGridViewRow myRow = new DataGridViewRow();
						int rowIndex = dgvDesignFiles.Rows.Add(myRow);
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = fileInfo.Name;
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileCreateTime"].Value = fileInfo.CreationTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileLastWriteTime"].Value = fileInfo.LastWriteTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFilePath"].Value = fileInfo.FullName;
					}
				}
			}
		}
		
		/// <summary>
		/// 将设计图加载到DataGridView控件上
		/// </summary>
		/// <param name="dgvDesignFiles"></param>
		public void ToDataGridViewDesignFiles(DataGridView dgvDesignFiles)
		{
			// Same listing as LoadDwgFilesToDataGridView, but the grid is emptied first, so it
			// ends up empty when the task folder is missing.
			LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
			string myDanJuFolderPath = myLocalTaskListFolder.GetDanJuFolderPath();
			//加载dwg文件
			dgvDesignFiles.Rows.Clear();
			//遍历文件夹下的DWG文件
			if(Directory.Exists(myDanJuFolderPath))
			{
				DirectoryInfo rootDir = Directory.CreateDirectory(myDanJuFolderPath);
				FileInfo[] fileInfoArr = rootDir.GetFiles();
				foreach(FileInfo fileInfo in fileInfoArr)
				{
					if(string.Equals(fileInfo.Extension.ToLower(),".dwg"))
					{
						DataGridViewRow myRow = new DataGridViewRow();
						int rowIndex = dgvDesignFiles.Rows.Add(myRow);
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = fileInfo.Name;
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileCreateTime"].Value = fileInfo.CreationTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileLastWriteTime"].Value = fileInfo.LastWriteTime.ToString();
						dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFilePath"].Value = fileInfo.FullName;
					}
				}
			}
		}
		
		/// <summary>
		/// 显示dwg分割文件
		/// </summary>
		/// <param name="dgvDwgSplitFiles"></param>
		public void ToDataGridViewDwgSplitFiles(DataGridView dgvDwgSplitFiles)
		{
			LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
			string myDwgSplitBaseFolderPath = myLocalTaskListFolder.GetDwgSplitBaseFolderPath();
			// Clearing before the existence check means a missing split folder leaves an empty
			// grid rather than stale rows.
			dgvDwgSplitFiles.Rows.Clear();
			if(Directory.Exists(myDwgSplitBaseFolderPath))
			{
				DirectoryInfo rootDir = Directory.CreateDirectory(myDwgSplitBaseFolderPath);
				// Only the first level of subfolders is visited; files placed directly in the
				// split base folder, or nested deeper, are skipped.
				DirectoryInfo[] childDirArr = rootDir.GetDirectories();
				foreach(DirectoryInfo childDir in childDirArr)
				{
					FileInfo[] fileInfoArr = childDir.GetFiles();
					foreach(FileInfo file in fileInfoArr)
					{
						if(string.Equals(file.Extension.ToLower(),".dwg"))
						{
							DataGridViewRow myRow = new DataGridViewRow();
							int rowIndex = dgvDwgSplitFiles.Rows.Add(myRow);
							// The subfolder name goes into the design-file column beside each
							// file, so "DWG分割图\A\A-1.dwg" yields "A" and "A-1.dwg" in one row.
							dgvDwgSplitFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = childDir.Name;
							dgvDwgSplitFiles.Rows[rowIndex].Cells["my_SplitFileName"].Value = file.Name;
							dgvDwgSplitFiles.Rows[rowIndex].Cells["my_SplitFileCreateTime"].Value = file.CreationTime.ToString();
							dgvDwgSplitFiles.Rows[rowIndex].Cells["my_SplitFilePath"].Value = file.FullName;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 显示pdf分割文件
		/// </summary>
		/// <param name="dgvPdfPlotFiles"></param>
		public void ToDataGridViewPdfPlotFiles(DataGridView dgvPdfPlotFiles)
		{
			LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
			// PDF rows come from the folder given by GetPdfSplitBaseFolderPath and use the same
			// column names as the DWG split grid.
			string myPdfPlotBaseFolderPath = myLocalTaskListFolder.GetPdfSplitBaseFolderPath();
			dgvPdfPlotFiles.Rows.Clear();
			if(Directory.Exists(myPdfPlotBaseFolderPath))
			{
				DirectoryInfo rootDir = Directory.CreateDirectory(myPdfPlotBaseFolderPath);
				DirectoryInfo[] childDirArr = rootDir.GetDirectories();
				foreach(DirectoryInfo childDir in childDirArr)
				{
					FileInfo[] fileInfoArr = childDir.GetFiles();
					foreach(FileInfo file in fileInfoArr)
					{
						if(string.Equals(file.Extension.ToLower(),".pdf"))
						{
							DataGridViewRow myRow = new DataGridViewRow();
							int rowIndex = dgvPdfPlotFiles.Rows.Add(myRow);
							dgvPdfPlotFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = childDir.Name;
							dgvPdfPlotFiles.Rows[rowIndex].Cells["my_SplitFileName"].Value = file.Name;
							dgvPdfPlotFiles.Rows[rowIndex].Cells["my_SplitFileCreateTime"].Value = file.CreationTime.ToString();
							dgvPdfPlotFiles.Rows[rowIndex].Cells["my_SplitFilePath"].Value = file.FullName;
						}
					}
				}
			}
		}
	}
}
