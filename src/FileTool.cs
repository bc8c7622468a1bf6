/*
 * Static System.IO helpers for downloaded and saved files: making a file's parent folder, writing
 * a byte array to a file, and checking whether a file exists.
 */
using UnityEngine;
using System.IO;


//文件相关工具类
public class FileTool
{

	public FileTool ()
	{
	}
	/// <summary>
	/// 创建文件目录.
	/// </summary>
	/// <param name="filePath">File path.</param>
	public static void CreateDirectory (string filePath)
	{

		if (!string.IsNullOrEmpty (filePath)) {

			// Only the folder part is kept, so a bare file name gives an empty string and no
			// folder is created.
			string directory = Path.GetDirectoryName (filePath);

			if (directory != string.Empty && !Directory.Exists (directory)) {

				Directory.CreateDirectory (directory);
			}
		}
	}




	/// <summary>
	/// 创建写入文件.
	/// </summary>
	/// <param name="filePath">文件路径.</param>
	/// <param name="bytes">写入字符流.</param>
	public static void CreatFile (string filePath, byte[] bytes)
	{
		Debug.Log ("文件位置：" + filePath);
		
		FileInfo fileinfo = new FileInfo (filePath);
		
		// FileInfo.Create replaces any existing file, so the new bytes overwrite the old contents.
		Stream outStream = fileinfo.Create ();

		outStream.Write (bytes, 0, bytes.Length);
		
		outStream.Close ();
		
		outStream.Dispose ();
	}



	/// <summary>
	/// 判断文件是否存在
	/// </summary>
	public static bool isExist (string filepath)
	{
		FileInfo fileinfo = new FileInfo (filepath);
		
		return fileinfo.Exists;
	}
}
