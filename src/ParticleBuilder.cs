using UnityEngine;

public class ParticleBuilder
{
	public static ParticleBuilder instance = new ParticleBuilder();

	/// <summary>
	/// Places the named effect (a blank placeholder) at the position.
	/// </summary>
	public GameObject PlayParticle(Vector3 position, string name)
	{
		GameObject particle = new GameObject(name);
		particle.transform.position = position;
		return particle;
	}
}
