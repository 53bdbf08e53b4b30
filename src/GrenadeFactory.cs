using UnityEngine;

public class GrenadeFactory
{
	public static GrenadeFactory instance = new GrenadeFactory();

	/// <summary>
	/// The one grenade a bunker throws again and again; it waits, still, at the bunker.
	/// </summary>
	public GrenadeControllerBunker createBunkerGrenade(Transform bunker)
	{
		GameObject grenade = new GameObject("grenade");
		grenade.transform.parent = bunker;
		grenade.transform.localPosition = Vector3.zero;
		grenade.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		grenade.AddComponent<Rigidbody>().isKinematic = true;
		return grenade.AddComponent<GrenadeControllerBunker>();
	}
}
