/*
 * Shows the player's HP and coin count in two tk2d text meshes and keeps them current through
 * PlayerInfo's coin and HP events. The HP display is hidden outside the normal game mode.
 */
using UnityEngine;

public class InfoView : MonoBehaviour {
	
	[SerializeField] tk2dTextMesh hp;
	[SerializeField] tk2dTextMesh dollar;
	
	[SerializeField] GameObject hpObject;

	// Use this for initialization
	void Start () {
		if(PlayerInfo.instance.gameMode != GameMode.eNormal && hpObject != null)
		{
			hpObject.SetActive(false);
		}

		hp.text = PlayerInfo.instance.globalHp.ToString();
		hp.Commit();

		dollar.text = PlayerInfo.instance.coin.ToString();
		dollar.Commit();

		PlayerInfo.instance.coinEvent += () => { 
			// These handlers are never removed, so Unity's null check makes them skip the update
			// once this component has been destroyed.
			if(this != null)
			{
				dollar.text = PlayerInfo.instance.coin.ToString();
				dollar.Commit();
			}
		};

		PlayerInfo.instance.hpEvent += (PlayerInfo info) => { 
			if(this != null) 
			{
				hp.text = PlayerInfo.instance.globalHp.ToString();
				hp.Commit();
			}
		};
	}
	



}
