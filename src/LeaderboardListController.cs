/*
 * Feeds the facebook friends list as its MGListController. Row count comes from facebookFriends,
 * the row height is fixed, and rows are recycled through DequeueRow or instantiated from
 * itemPrefab. The friend list starts as FacebookController.friends in Awake. It is replaced by a
 * filtered copy of PlayerInfo.friends whenever PlayerInfo raises faceboolEvent. The list is
 * redrawn on each change and about every half second from Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using SyroLio.UI.Controls;

public class LeaderboardListController : MonoBehaviour, MGListController
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy.
	/// </summary>
	public static LeaderboardListController instance = null;
	
	[SerializeField] private GameObject itemPrefab;
	[SerializeField] private MGList facebookList;
	[SerializeField] private MGList gamecenterList;

	private List<FriendInfo> facebookFriends;
	float redrawTimer;

	System.Random _random = new System.Random (System.Environment.TickCount);


	
	void Update()
	{
		// Frame time accumulates until it passes 0.5 seconds. The timer then resets to 0, dropping
		// any overshoot.
		redrawTimer += Time.deltaTime;
		
		if(redrawTimer > 0.5f)
		{
			redrawTimer = 0;
			RedrawLists();
		}
	}

	public void Awake()
	{
		instance = this;
		// Unsubscribed in OnDestroy so the singleton stops calling back into a destroyed
		// component.
		PlayerInfo.instance.faceboolEvent += OnFacebookFriendsChange;
		
		initFriends();
	}

	private void OnDestroy()
	{
		PlayerInfo.instance.faceboolEvent -= OnFacebookFriendsChange;
		instance = null;
	}

	void OnFacebookFriendsChange()
	{ 
		Debug.Log("OnFacebookFriendsChange");
		// Filtering works on a new list, so removals do not touch PlayerInfo.friends.
		facebookFriends = new List<FriendInfo>(PlayerInfo.instance.friends);
		
		// Entries with an empty facebookId are dropped. The i-- rechecks the slot the next entry
		// shifted into, e.g. ids "a","","" lose both empties.
		for(int i=0; i< facebookFriends.Count; i++)
		{
			if(facebookFriends[i].facebookId.Length == 0)
			{
				facebookFriends.RemoveAt(i);
				i--;
			}
		}

		SortFriends(facebookFriends);

		facebookList.InvalidateData();
		RedrawLists();
	}

	
	/// <summary>
	/// Reuses a dequeued row or instantiates the prefab. Position is set to rowIndex+1 on the
	/// shared FriendInfo, so ranks follow list order from 1, e.g. row 0 gets position 1.
	/// </summary>
	public MonoBehaviour GetListRow(MGList list, int rowIndex)
	{
		MonoBehaviour itemView = list.DequeueRow();

		if (itemView == null)
		{
			GameObject go = Instantiate(itemPrefab) as GameObject;
			itemView = go.GetComponent<LeaderboardItemView>();
		}

		facebookFriends[rowIndex].position = rowIndex+1;
		((LeaderboardItemView)itemView).SetFriendInfo(facebookFriends[rowIndex]);
		return itemView;
	}
	
	/// <summary>
	/// The list argument is ignored, so any list asking gets the facebook friend count.
	/// </summary>
	public int GetListRowCount(MGList list)
	{ 
		return facebookFriends.Count;
	}
	
	public float GetListRowHeight(MGList list)
	{
		return 0.18f;
	}
	
	private void SortFriends(List<FriendInfo> list)
	{
		list.Sort(delegate(FriendInfo friend1, FriendInfo friend2)
		          {
			return 0;
		});
	}
	
	private void AddCurrentPlayer(List<FriendInfo> list)
	{
		RedrawLists();
	}

	private void initFriends()
	{
		// This first list is not filtered for empty ids.
		facebookFriends = FacebookController.friends;

		RedrawLists();
	}
	
	private void RedrawLists()
	{
		facebookList.Redraw();
	}

	/// <summary>
	/// Builds a string of length characters, each drawn from 36 digits and lowercase letters by the
	/// tick-count-seeded generator. A length of 0 gives an empty string.
	/// </summary>
	public string RandomString(int length)
	{
		var chars = "0123456789abcdefghijklmnopqrstuvwxyz";
		
		
		var result = new StringBuilder(length);
		for(int i=0; i<length; i++)
			result.Append(chars[_random.Next(chars.Length)]);
		
		return result.ToString();
	}
}
