using UnityEngine;
using System.IO;

/// <summary>
/// Writes 100000 floats to a file, deletes every .bin file in the persistent data folder, then
/// counts them again to see whether the deletes took effect.
/// </summary>
public class bFileIOTest : MonoBehaviour
{						
	void DoTest()				
	{
		string _appPath = Application.persistentDataPath;
		
		string fileName = _appPath + "/" + "example.bin";
		int kFloatCount = 100000;
		
		// OpenOrCreate does not truncate, so an existing longer file keeps its trailing bytes past
		// the written data.
		using(BinaryWriter _binWriter = new BinaryWriter(File.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite)))
		{
			bDebugLog.Append("writing...");	
			
			for(int i = 0; i < kFloatCount; ++i)
			{
				_binWriter.Write(0.5f);
			}
			
			_binWriter.Close();
		}
				
		// try deleting the created files to see if everything is flushed properly to disk
		string[] _files = Directory.GetFiles(_appPath, "*.bin");
		
		bDebugLog.Append("files in path before deleting : " + _files.Length);
		
		foreach(string file in _files)
		{
			bDebugLog.Append("deleting " + file);
			File.Delete(file);
		}
		
		bDebugLog.Append("dummy print1");
		
		
		string[] _files2 = Directory.GetFiles(_appPath, "*.bin"); // since we established deleted calls are okay even before data has been flushed, we do a second check
		
		bDebugLog.Append("dummy print2");
		bDebugLog.Append("files in path after: " + _files2.Length);
	}
		
	void Start () 
	{
	}
	
	void Update () 
	{
		// More than four simultaneous touches quit the application.
		if(Input.touchCount > 4)
		{
			Application.Quit();
		}
				
		if(Input.GetKeyUp(KeyCode.A) || (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended)) 
		{			
			DoTest();
		}
	}
}
