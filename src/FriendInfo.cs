/*
 * Plain data for one friend, filled by FacebookController from Facebook's answer.
 */
using UnityEngine;

public class FriendInfo
{
	public string facebookId;
	public string name;
	public string pictureUrl;
	public int position;
	public int score;
	public Texture avatar;
	public bool isInstaled;
	public bool isDisabled;
}
