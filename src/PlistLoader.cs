using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PlistLoader : MonoBehaviour
{
	private const string URL = "https://config.example/u/0000000/SaperConfig.xml";
	private const string FILE_NAME = "config.plist";
	private string LOCAL_DIRECTORY_FILE;

	private Hashtable plistHashtable;

	bool isLoadPlist;
	
	void Start()
	{
		LOCAL_DIRECTORY_FILE = Application.persistentDataPath + "/" + FILE_NAME;
		isLoadPlist = false;
		LoadFromResources();
	}

	void LoadFromResources()
	{
		this.SavePlist();
	}

	void SavePlist()
	{
		// Resources paths omit extensions, so "config.plist" is loaded as "config/config".
		TextAsset txt = (TextAsset)Resources.Load("config/" + System.IO.Path.GetFileNameWithoutExtension(FILE_NAME));

		TextWriter tw = new StreamWriter(LOCAL_DIRECTORY_FILE);

		tw.Write(txt.text);
		// The writer must be closed before parsing, because ParsePlist reads the file back from
		// disk.
		tw.Close();
		
		this.ParsePlist();
	}
 
	void LoadFromURL()
	{
		StartCoroutine(DownloadPlist());
	}
 
	IEnumerator DownloadPlist()
	{
		// The flag lets only one successful download be written and parsed.
		if (!isLoadPlist)
		{
			WWW www = new WWW(URL + FILE_NAME);
			yield return www;
			// On a download error nothing is written, and the existing local file is kept.
			if (www.error != null)
			{
				yield break;
			}

			TextWriter tw = new StreamWriter(LOCAL_DIRECTORY_FILE);
 
			tw.Write(www.text);
			tw.Close();
			
			isLoadPlist = true;
			
			this.ParsePlist();
		}
	}
 
	void ParsePlist()
	{
		PListManager.ParsePListFile(LOCAL_DIRECTORY_FILE, ref plistHashtable);

		// Each section is handed on only if its key is present, so a config missing either key
		// still loads the other.
		if (plistHashtable.ContainsKey("settings"))
		{ 
			GameOptionInfo.instance.parse((Hashtable)plistHashtable["settings"]);
		}
		
		if (plistHashtable.ContainsKey("levels"))
		{
			LevelsInfo.instance.parseSettings((ArrayList)plistHashtable["levels"]);
		}
	}
 
	public void DisplayHashTable(Hashtable hashtable)
	{
	}
}
