/*
 * Each time the object is enabled, shows the dimmer fully black, fades its alpha to zero, and then
 * hides it.
 */
using UnityEngine;
using System.Collections;

public class UICameraFade : MonoBehaviour {

	public tk2dSprite dimmer;
	
	void OnEnable () {
		Fade();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Fade()
	{
		dimmer.color = new Color(0f, 0f, 0f, 1f);
		StartCoroutine(FadeCoroutine());
	}
	
	private IEnumerator FadeCoroutine()
	{
		dimmer.gameObject.SetActive(true);
		
		while(dimmer.color.a > 0)
		{
			// Alpha drops by the frame time, so a fade from 1 takes about one second.
			dimmer.color -= new Color(0f, 0f, 0f, Time.deltaTime);
			yield return null;
		}
		
		dimmer.gameObject.SetActive(false);
	}
}
