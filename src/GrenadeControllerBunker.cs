using UnityEngine;

/// <summary>
/// The bunker's grenade is kept for the next throw: a hit parks it back at its bunker, off the
/// field, instead of destroying it.
/// </summary>
public class GrenadeControllerBunker : GrenadeController
{
	public override void hit()
	{
		transform.localPosition = Vector3.zero;
		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;

		if (cell is MineCell)
		{
			PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQJQ, 1);
		}
		cell.Interact();
	}
}
