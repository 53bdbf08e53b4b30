/*
 * Interact places an explosion effect, then runs Cell's hit check.
 */
using UnityEngine;

public class MineCell : Cell
{
	public override void Interact()
	{
		ParticleBuilder.instance.PlayParticle(transform.position, "mineExplosion");
		base.Interact();
	}
}
