/*
 * Keeps the sapper's score per ScoreType, hit points and bonuses. addScore adds to one type and
 * floats the points above him from the HitText prefab; getTotalScore sums all types.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sapper's score, hit points and bonuses for the current level.
/// </summary>
public class Player : MonoBehaviour
{
	public enum ScoreType
	{
		eFirstAchiev,
		eSecondAchiev,
		eThirdAchiev,
		eDestroyed,
		eLevelCoin,
		eFindCoin
	}

	public enum HitType
	{
		eOther
	}

	public int currentHp = 3;
	public List<BaseBonus> bonuses = new List<BaseBonus>();

	[SerializeField] private GameObject hitTextPrefab;

	private Dictionary<ScoreType, int> scores = new Dictionary<ScoreType, int>();

	/// <summary>
	/// Adds the points and shows them rising from the player.
	/// </summary>
	public void addScore(ScoreType type, int score)
	{
		// getScore gives 0 for a type not yet scored, so a first add of 30 stores 30.
		scores[type] = getScore(type) + score;
		GameObject hitText = Instantiate(hitTextPrefab, transform.position + Vector3.up, hitTextPrefab.transform.rotation) as GameObject;
		hitText.GetComponent<HitTextController>().SetText(score);
	}

	public int getScore(ScoreType type)
	{
		int score;
		scores.TryGetValue(type, out score);
		return score;
	}

	public int getTotalScore()
	{
		int total = 0;
		foreach (int score in scores.Values)
		{
			total += score;
		}
		return total;
	}

	public void hit(int damage, HitType type)
	{
		// Not clamped: hit points can fall below zero.
		currentHp -= damage;
	}

	public void deleteBonus(System.Type type)
	{
		// Removes only the first bonus of exactly that type; none leaves the list as is.
		BaseBonus bonus = bonuses.Find(b => b.GetType() == type);
		if (bonus != null)
		{
			bonuses.Remove(bonus);
		}
	}
}
