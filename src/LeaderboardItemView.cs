/*
 * Displays one row of the friends leaderboard. SetFriendInfo fills name, position, score and
 * avatar from a FriendInfo and starts a picture download when no avatar is cached. A downloaded
 * texture is stored back on the FriendInfo, so a later bind of that friend uses it directly. The
 * invite button sends an invite through FacebookController, hides the invite control, sets both
 * friend flags and records this row in the static instance so ReturnButton can restore it.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardItemView : MonoBehaviour 
{
	/// <summary>
	/// The row whose invite was pressed last; cleared by ReturnButton.
	/// </summary>
	public static LeaderboardItemView instance;

	[SerializeField] private GameObject photoSprite;
	[SerializeField] private tk2dTextMesh nameText;
	[SerializeField] private tk2dTextMesh positionText;
	[SerializeField] private tk2dTextMesh scoreText;
	[SerializeField] private tk2dSlicedSprite backgroundSprite;
	[SerializeField] private tk2dButton inviteButton;
	[SerializeField] private GameObject invite;
	[SerializeField] private Texture defaultAvatar;

	private FriendInfo _friendInfo;

	private void Start()
	{
		Debug.Log ("Leaderboard click");
		inviteButton.ButtonPressedEvent += delegate
		{
			instance = this;
			FacebookController.instance.SendInvite(this._friendInfo.facebookId);
			invite.gameObject.SetActive(false);
			// With both flags set, the next SetFriendInfo for this friend shows the score and
			// hides the invite.
			this._friendInfo.isDisabled = true;
			this._friendInfo.isInstaled = true;
		};
	}


	/// <summary>
	/// Clears only isDisabled, so the next bind shows the invite again while isInstaled stays true.
	/// A collider is added to the invite control each call.
	/// </summary>
	public void ReturnButton()
	{
		this._friendInfo.isDisabled = false;
		invite.gameObject.SetActive(true);
		instance = null;
		invite.AddComponent<BoxCollider>();
	}
	
	private void SetPhoto(Texture photo)
	{
		photoSprite.renderer.material.mainTexture = photo;
	}

	public void SetFriendInfo(FriendInfo friendInfo)
	{
		// Rows are reused for other friends, so a pending download for the previous friend is
		// stopped before it can write that friend's picture here.
		StopAllCoroutines();
		
		_friendInfo = friendInfo;

		if(_friendInfo.avatar == null)
		{
			// The default avatar stays visible until the download succeeds.
			SetPhoto(defaultAvatar);
			StartCoroutine(LoadPhoto(_friendInfo.pictureUrl));
		}
		else
		{
			SetPhoto(_friendInfo.avatar);
		}

		nameText.text = _friendInfo.name;
		nameText.Commit();

		positionText.text = _friendInfo.position.ToString();
		positionText.Commit();


		// The score appears only when both flags are true; otherwise the score is blank and the
		// invite is shown, with a collider added if it has none.
		if(this._friendInfo.isInstaled && this._friendInfo.isDisabled)
		{
			scoreText.text = _friendInfo.score.ToString();
			scoreText.Commit();
			invite.SetActive(false);
		}
		else
		{
			scoreText.text = string.Empty;
			scoreText.Commit();
			invite.SetActive(true);
			if(invite.collider == null)
			{
				invite.AddComponent<BoxCollider>();
			}
		}
		
		// Alternating background: odd positions show it, even positions hide it, e.g. position 1
		// shows and 2 hides.
		if (_friendInfo.position % 2 == 0)
			backgroundSprite.gameObject.SetActive(false);
		else
			backgroundSprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// A null or empty path, an empty response or a GIF ends without change, leaving the default
	/// avatar. Only a non-empty response with a texture replaces it and is cached on the friend.
	/// </summary>
	private IEnumerator LoadPhoto(string path)
	{
		if (path == null || path.Length == 0) 
		{
			yield break;
		}

		WWW www = new WWW(path);
		yield return www;

		if (www.bytes.Length == 0 || isGIF(www)) 
		{
			yield break;
		}
		
		if (www.bytes.Length > 0 && www.texture != null)
		{
			_friendInfo.avatar = www.texture;
			SetPhoto(www.texture);
		}
	}

	/// <summary>
	/// Compares the first three bytes with fixed values; a buffer shorter than three bytes never
	/// matches.
	/// </summary>
	private bool isGIF(WWW www)
	{
		if (www.bytes.Length >= 3 && www.bytes[0] == 71 && www.bytes[1] == 73 && www.bytes[2] == 70) 
		{
			return true;
		}
		
		return false;
	}
}
