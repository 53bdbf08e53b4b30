/*
 * A MonoBehaviour whose Start and dealloc do nothing unless overridden.
 */
using UnityEngine;

public class BaseBehaviour : MonoBehaviour, IDealloc
{
	public virtual void Start()
	{
	}

	public virtual void dealloc()
	{
	}
}
