/*
 * Releases the seagull flock after the start delay and again every between-delay seconds. Each run
 * restarts the child animations one second apart. It then places the flock at a random x in front
 * of the camera and flies it along local z until the run is stopped.
 */
using UnityEngine;
using System.Collections;

public class RandomSeaguls : MonoBehaviour {

	[SerializeField]
	private float _startDelay = 4;
	[SerializeField]
	private float _betweenDelay = 200;
	// Use this for initialization
	void Start () {
		StartCoroutine(FreeSeagulls());
	}

	private IEnumerator InitSeagulls() 
	{
		Animation[] animations = GetComponentsInChildren<Animation>();
		
		foreach (Animation anim in animations) {
			
			anim.Stop();
		}
		
		foreach (Animation anim in animations) {
			
			anim.Play();
			yield return new WaitForSeconds(1f);
		}
		
		Transform cameraTransform = GameFacade.instance.camera.transform;
		Vector3 randPosition = new Vector3(Random.Range(-7f, 7f), 4, cameraTransform.position.z - 3);
		transform.position = randPosition;
		while (true){
			transform.Translate(0, 0, Time.deltaTime * 2);
			yield return null;
		}
	}
	
	private IEnumerator FreeSeagulls() {
		
		yield return new WaitForSeconds(_startDelay);
		while (true) {
			// Started by name so that StopCoroutine with the same name can end this run before the
			// next one starts.
			StartCoroutine("InitSeagulls");
			yield return new WaitForSeconds(_betweenDelay);
			StopCoroutine("InitSeagulls");
		}
		
	}

}
