/*
 * Removes one task's generated subfolders from the local workspace: the DWG and PDF split folders,
 * the history DWG split and history design folders, and the current and history DWG and PDF
 * comparison folders. Each constructor fixes a task folder name, either built by
 * LocalTaskListHelper.CreateTaskFolderName from its parts or taken as given. Every delete method
 * hands that name to a fresh LocalTaskListFolder to resolve its target path, then passes the path
 * to DirectoryHelper.DeleteDirectory. The methods share no state beyond the name, so they can be
 * called in any order, and any failure comes back as a plain Exception whose message is a fixed
 * prefix followed by the original message.
 */
using System;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using CKB.DotNet.CSharpLib.DirectoryHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager
{
	/// <summary>
	/// 删除本地任务文件夹中的文件
	/// </summary>
	public class LocalFilesDelete
	{
		private string m_DanJuBianHao = string.Empty;
		private string m_XiangMuBianHao = string.Empty;
		private string m_XiangMuMingCheng = string.Empty;
		private string m_XiangMuZhangHao = string.Empty;
		/// <summary>
		/// The only value the delete methods read; it names the task folder directly under the
		/// workspace folder that LocalTaskListFolder.GetDanJuFolderPath resolves.
		/// </summary>
		private string m_DanJuFolderName = string.Empty;
		
		public LocalFilesDelete(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			// Three-part form: ("D1", "P2", "Name") gives "D1_P2_Name", and this must match the
			// name the folders were created under, or a different folder is targeted.
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuMingCheng);
		}
		
		public LocalFilesDelete(string myDanJuBianHao,
		                        string myXiangMuBianHao,
		                        string myXiangMuZhangHao,
		                        string myXiangMuMingCheng)
		{
			m_DanJuBianHao = myDanJuBianHao;
			m_XiangMuBianHao = myXiangMuBianHao;
			m_XiangMuZhangHao = myXiangMuZhangHao;
			m_XiangMuMingCheng = myXiangMuMingCheng;
			// Four-part form puts the third argument between the number fields and the name, so
			// ("D1","P2","A9","Name") gives "D1_P2_A9_Name"; a task stored under the three-part
			// name is not reached through this constructor.
			m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao,myXiangMuBianHao,myXiangMuZhangHao,myXiangMuMingCheng);
		}
		
		public LocalFilesDelete(string myDanJuFolderName)
		{
			// No splitting or checking is done, so any folder name under the workspace is
			// accepted, including one from LocalTaskListHelper.GetTaskListFolderName.
			m_DanJuFolderName = myDanJuFolderName;
		}
		
		/// <summary>
		/// 删除本地dwg分割图
		/// </summary>
		public void DeleteDwgSplitBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myDwgSplitBaseFolderPath = myLocalTaskListFolder.GetDwgSplitBaseFolderPath();
				// The target path is recomputed through a new LocalTaskListFolder on every call
				// rather than kept in a field.
				DirectoryHelper.DeleteDirectory(myDwgSplitBaseFolderPath);
			}
			catch(Exception ex)
			{
				// The caught exception is not attached as InnerException, so callers see only its
				// message text behind this prefix; every method below wraps failures the same way.
				throw new Exception("删除DWG分割图出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地pdf分割图
		/// </summary>
		public void DeletePdfSplitBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myPdfSplitBaseFolderPath = myLocalTaskListFolder.GetPdfSplitBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myPdfSplitBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除PDF分割图出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地dwg分割图(历史)
		/// </summary>
		public void DeleteHistoryDwgSplitBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myHistoryDwgSplitBaseFolderPath = myLocalTaskListFolder.GetHistoryDwgSplitBaseFolderPath();
				// The target is the sibling folder whose path is the DWG split path with "(历史)"
				// appended, not a folder inside it, so deleting one leaves the other in place.
				DirectoryHelper.DeleteDirectory(myHistoryDwgSplitBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除DWG分割图(历史)出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除设计图(历史)
		/// </summary>
		public void DeleteHistoryDesignBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myHistoryDesignBaseFolderPath = myLocalTaskListFolder.GetHistoryDesignBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myHistoryDesignBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除设计图(历史)出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地比较结果的DWG文件(历史)
		/// </summary>
		public void DeleteHistoryDwgComparerResultBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myHistoryDwgComparerResultBaseFolderPath = myLocalTaskListFolder.GetHistoryDwgComparerResultBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myHistoryDwgComparerResultBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除比较结果的DWG文件(历史)出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地比较结果的DWG文件(当前)
		/// </summary>
		public void DeleteCurrentDwgComparerResultBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myCurrentDwgComparerResultBaseFolderPath = myLocalTaskListFolder.GetCurrentDwgComparerResultBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myCurrentDwgComparerResultBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除比较结果的DWG文件(当前)出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地比较结果的PDF文件(历史)
		/// </summary>
		public void DeleteHistoryPdfCompareResultBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myHistoryPdfCompareResultBaseFolderPath = myLocalTaskListFolder.GetHistoryPdfCompareResultBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myHistoryPdfCompareResultBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除比较结果的PDF文件(历史)出错：" + ex.Message);
			}
		}
		
		/// <summary>
		/// 删除本地比较结果的PDF文件(当前)
		/// </summary>
		public void DeleteCurrentPdfCompareResultBaseFolder()
		{
			try
			{
				LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
				string myCurrentPdfCompareResultBaseFolderPath = myLocalTaskListFolder.GetCurrentPdfCompareResultBaseFolderPath();
				DirectoryHelper.DeleteDirectory(myCurrentPdfCompareResultBaseFolderPath);
			}
			catch(Exception ex)
			{
				throw new Exception("删除比较结果的PDF文件(当前)出错：" + ex.Message);
			}
		}
	}
}
