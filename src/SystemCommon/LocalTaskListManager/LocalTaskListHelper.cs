/*
 * Converts between a task's identifying values and its folder name, and locates a task folder from
 * an open document. Names are formed by joining the parts with underscores, and the Split methods
 * reverse that only when the split yields exactly the expected number of pieces. The path getters
 * either take the parent folder of a document path or prefix a composed name with the folder
 * returned by WorkSpaceSetConfig.GetWorkSpaceSetFolderPath.
 */
using System;
using System.IO;
using ZwSoft.ZwCAD.ApplicationServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager
{
	/// <summary>
	/// 本地任务列表的帮助类
	/// </summary>
	public class LocalTaskListHelper
	{
		/// <summary>
		/// 获取本地任务列表的文件夹的名称
		/// </summary>
		/// <param name="docPath"></param>
		/// <returns></returns>
		public static string GetTaskListFolderName(string docPath)
		{
			FileInfo myActiveDocumentPath = new FileInfo(docPath);
			// Returns only the parent folder's name, for example "D1_P2_Name" for
			// "C:\W\D1_P2_Name\a.dwg"; the file need not exist, since FileInfo only parses the
			// path here.
			string myTaskListFolderName = myActiveDocumentPath.Directory.Name;
			return myTaskListFolderName;
		}
		
		/// <summary>
		/// 获取本地任务列表的文件夹NEW_路径
		/// </summary>
		/// <param name="docPath"></param>
		/// <returns></returns>
		public static string GetTaskListFolderPath(string docPath)
		{
			FileInfo myActiveDocumentPath = new FileInfo(docPath);
			string myTaskListFolderPath = myActiveDocumentPath.Directory.FullName;
			return myTaskListFolderPath;
		}
		
		/// <summary>
		/// 获取本地任务列表的文件夹NEW_名称
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static string GetTaskListFolderName(Document doc)
		{
			// Passes doc.Name to the string overload, so the result is meaningful only when that
			// name is a file path with a parent folder.
			return GetTaskListFolderName( doc.Name );
		}
		
		/// <summary>
		/// 获取本地任务列表的文件夹NEW_路径
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static string GetTaskListFolderPath( Document doc)
		{
			return GetTaskListFolderPath(doc.Name);
		}
		
		/// <summary>
		/// 创建任务文件夹的名称NEW
		/// </summary>
		/// <param name="danJuBianHao"></param>
		/// <param name="xiangMuBianHao"></param>
		/// <param name="xiangMuMingCheng"></param>
		/// <returns></returns>
		public static string CreateTaskFolderName(string danJuBianHao, string xiangMuBianHao,  string xiangMuMingCheng)
		{
			// A null part is concatenated as empty, so ("D1", null, "Name") gives "D1__Name"; no
			// part is checked for underscores or for characters that are invalid in folder names.
			string myTaskListFolderName = danJuBianHao + "_" +  xiangMuBianHao + "_" + xiangMuMingCheng;
			return myTaskListFolderName;
		}
		
		/// <summary>
		/// 创建任务文件夹的名称NEW
		/// </summary>
		/// <param name="danJuBianHao"></param>
		/// <param name="xiangMuBianHao"></param>
		/// <param name="xiangMuZhangHao"></param>
		/// <param name="xiangMuMingCheng"></param>
		/// <returns></returns>
		public static string CreateTaskFolderName(string danJuBianHao, string xiangMuBianHao, string xiangMuZhangHao, string xiangMuMingCheng)
		{
			string myTaskListFolderName = danJuBianHao + "_" +  xiangMuBianHao + "_" + xiangMuZhangHao + "_" + xiangMuMingCheng;
			return myTaskListFolderName;
		}
		
		/// <summary>
		/// 获取本地任务列表的文件夹NEW_路径
		/// </summary>
		/// <param name="danJuBianHao"></param>
		/// <param name="xiangMuBianHao"></param>
		/// <param name="xiangMuMingCheng"></param>
		/// <returns></returns>
		public static string GetTaskListFolderPath(string danJuBianHao, string xiangMuBianHao, string xiangMuMingCheng)
		{
			string myWorkSpaceSetFolderPath = WorkSpaceSetConfig.GetWorkSpaceSetFolderPath();
			string myTaskListFolderName = CreateTaskFolderName(danJuBianHao,xiangMuBianHao,xiangMuMingCheng);
			// This joins onto WorkSpaceSetConfig.GetWorkSpaceSetFolderPath with a backslash, while
			// LocalTaskListFolder.GetDanJuFolderPath uses ReadWorkSpaceFolderPathXml with
			// Path.Combine; the two agree only when those calls return the same folder.
			string myTaskListFolderPath = myWorkSpaceSetFolderPath + @"\" + myTaskListFolderName;
			return myTaskListFolderPath;
		}
		
		public static void SplitTaskListFolderName(string localTaskListInfoStr,out string danJuBianHao, out string xiangMuBianHao, out string xiangMuMingCheng)
		{
			danJuBianHao = string.Empty;
			xiangMuBianHao = string.Empty;
			xiangMuMingCheng = string.Empty;
			// All three outputs stay empty unless the split gives exactly three pieces:
			// "D1_P2_Name" parses, but "D1_P2_My_Name" gives four pieces and leaves every output
			// empty.
			string[] myStrArr = localTaskListInfoStr.Split(new char[]{'_'});
			if(myStrArr.Length == 3)
			{
				danJuBianHao = myStrArr[0];
				xiangMuBianHao = myStrArr[1];
				xiangMuMingCheng = myStrArr[2];
			}
		}
		
		/// <summary>
		/// 获取本地任务列表的文件夹NEW_路径
		/// </summary>
		/// <param name="danJuBianHao"></param>
		/// <param name="xiangMuBianHao"></param>
		/// <param name="xiangMuZhangHao"></param>
		/// <param name="xiangMuMingCheng"></param>
		/// <returns></returns>
		public static string GetTaskListFolderPath(string danJuBianHao, string xiangMuBianHao, string xiangMuZhangHao, string xiangMuMingCheng)
		{
			string myWorkSpaceSetFolderPath = WorkSpaceSetConfig.GetWorkSpaceSetFolderPath();
			string myTaskListFolderName = CreateTaskFolderName(danJuBianHao,xiangMuBianHao,xiangMuZhangHao,xiangMuMingCheng);
			string myTaskListFolderPath = myWorkSpaceSetFolderPath + @"\" + myTaskListFolderName;
			return myTaskListFolderPath;
		}
		
		public static void SplitTaskListFolderName(string localTaskListInfoStr,
		                                           out string danJuBianHao, out string xiangMuBianHao, 
		                                           out string xiangMuZhangHao, out string xiangMuMingCheng)
		{
			danJuBianHao = string.Empty;
			xiangMuBianHao = string.Empty;
			xiangMuZhangHao = string.Empty;
			xiangMuMingCheng = string.Empty;
			string[] myStrArr = localTaskListInfoStr.Split(new char[]{'_'});
			// Exactly four pieces are required, so a three-part name leaves all outputs empty,
			// while "D1_P2_My_Name" is read with xiangMuZhangHao set to "My" and xiangMuMingCheng
			// set to "Name".
			if(myStrArr.Length == 4)
			{
				danJuBianHao = myStrArr[0];
				xiangMuBianHao = myStrArr[1];
				xiangMuZhangHao = myStrArr[2];
				xiangMuMingCheng = myStrArr[3];
			}
		}
	}
}
