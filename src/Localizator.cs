using SimpleJSON;
using UnityEngine;

public class Localizator
{
	private static JSONNode _node;

	/// <summary>
	/// The strings of SplashController._language, read on first use.
	/// </summary>
	public static JSONNode node
	{
		get
		{
			if (_node == null)
			{
				string language = SplashController._language == string.Empty ? "English" : SplashController._language;
				TextAsset strings = (TextAsset)Resources.Load("Localization/" + language);
				_node = JSONNode.Parse(strings.text);
			}
			return _node;
		}
	}
}
