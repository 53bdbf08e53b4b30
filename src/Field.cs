using UnityEngine;
using System.Collections.Generic;

public class Field
{
	public int width;
	public int length;
	public bool isPlane;
	public Cell[,] cells;

	private List<GameObject> bonusIcons = new List<GameObject>();

	/// <summary>
	/// Shows one icon per bonus the player holds beside the cell, or removes them.
	/// </summary>
	public void createBonusIcons(Cell cell, bool show)
	{
		foreach (GameObject icon in bonusIcons)
		{
			Object.Destroy(icon);
		}
		bonusIcons.Clear();

		if (!show)
		{
			return;
		}

		List<BaseBonus> bonuses = GameFacade.instance.player.bonuses;
		for (int i = 0; i < bonuses.Count; i++)
		{
			GameObject icon = new GameObject("bonusIcon");
			icon.transform.position = cell.transform.position + new Vector3(i - (bonuses.Count - 1) * 0.5f, 1f, 0f);
			icon.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			BonusIcon bonusIcon = icon.AddComponent<BonusIcon>();
			bonusIcon.bonus = bonuses[i];
			bonusIcon.cell = cell;
			bonusIcons.Add(icon);
		}
	}
}

/// <summary>
/// A touched icon uses its bonus on its cell.
/// </summary>
public class BonusIcon : TouchBehaviour
{
	public BaseBonus bonus;
	public Cell cell;

	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && isTouch)
		{
			GameFacade.instance.playerController.tapFrame = Time.frameCount;
			bonus.use(cell);
		}
	}
}
