/*
 * Keeps one instance across scene loads, asks Facebook for friends when it starts, copies each
 * into a FriendInfo and hands the list to PlayerInfo; SendInvite sends one id an app request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks Facebook for the player's friends at start and sends invitations.
/// </summary>
public class FacebookController : MonoBehaviour
{
	public static FacebookController instance;
	public static List<FriendInfo> friends = new List<FriendInfo>();

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		FB.GetFriends(OnFriends);
	}

	private void OnFriends(List<FBFriend> answer)
	{
		// Cleared first, so a later answer replaces the list instead of adding to it.
		friends.Clear();
		foreach (FBFriend friend in answer)
		{
			FriendInfo info = new FriendInfo();
			info.facebookId = friend.id;
			info.name = friend.name;
			info.pictureUrl = friend.pictureUrl;
			info.isInstaled = friend.installed;
			info.isDisabled = friend.installed;
			info.score = friend.score;
			friends.Add(info);
		}
		PlayerInfo.instance.friends = friends;
	}

	public void SendInvite(string facebookId)
	{
		FB.AppRequest("Come and clear the minefield with me!", new string[] { facebookId });
	}
}
