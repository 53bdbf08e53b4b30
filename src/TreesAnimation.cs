/*
 * Sways the object each frame by small rotations at a randomised speed.
 */
using UnityEngine;

public class TreesAnimation : MonoBehaviour {

	private float startOffsetX;
	private float startOffsetY;
	
	static private float Amplitude = 0.1f;
	static private float Speed = 0.03f;
	
	void Start () {
		startOffsetX = Random.value * Speed;
		startOffsetY = Random.value * Speed;
	}
	
	void Update () {
		// PingPong gives 0 to 0.1, which is shifted to -0.05 to 0.05 degrees; the speed is 0.03
		// plus up to 0.03 more per object.
		float rotateX = Mathf.PingPong (Time.time * (Speed + startOffsetX), Amplitude) - Amplitude * 0.5f;
		float rotateY = Mathf.PingPong (Time.time * (Speed + startOffsetY), Amplitude) - Amplitude * 0.5f;
		this.transform.Rotate (rotateX, 0, rotateY);
	}
}
