/*
 * Turns a tk2d sprite into a touch button that sends `message` to `target` with true when a finger
 * presses it and with false when that finger lifts. Start adds a box collider the size of the
 * sprite and saves the base scale. Each frame OnPress either looks for a new press or watches the
 * finger it already holds, so one finger at a time owns the button.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {
	public Camera viewCamera;
	public GameObject target;
	public string message;	
	
	private BoxCollider boxCollider;
	private tk2dSprite sprite;
	private int touchId;
	private float scale;
	
	// Use this for initialization
	void Start () {		
		sprite = this.gameObject.GetComponent<tk2dSprite>();
		boxCollider = this.gameObject.AddComponent<BoxCollider>();
		// The collider takes the sprite's rendered width and height, with a thin depth so rays
		// from the camera can hit it.
		boxCollider.size = new Vector3(sprite.renderer.bounds.size.x, sprite.renderer.bounds.size.y, 0.05f);
		scale = gameObject.transform.localScale.x;
		touchId = -1;
	}
	
	// Update is called once per frame
	void Update () {	
		OnPress();
	}
	
	void OnPress()
	{
		// -1 means no finger holds the button; only a touch that begins this frame and whose ray
		// hits the collider can take it.
		if(touchId ==-1)
		{
			for(int i=0 ; i<Input.touchCount ; ++i)
			{
				Touch touch = Input.touches[i];
				if(touch.phase == TouchPhase.Began)
				{
					Ray ray = viewCamera.ScreenPointToRay(touch.position);
					
					RaycastHit hit;
					if(boxCollider.Raycast(ray, out hit, 1e+08f))
					{
						// Grows the button by 10% while it is held; the scale saved in Start is
						// restored on release.
						gameObject.transform.localScale = new Vector3(scale*1.1f, 
						                                                      scale*1.1f, 
						                                                      scale*1.1f);
						touchId = touch.fingerId;	
						target.SendMessage(message, true);
						break;
					}
				}
			}
		}
		else
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.fingerId == touchId)
				{
					// Both Ended and Canceled release the button, so an interrupted touch still
					// sends false and resets touchId.
					if(EndTouch(touch))
					{
						gameObject.transform.localScale = new Vector3(scale, scale, scale);
						touchId = -1;						
						target.SendMessage(message, false);
						break;
					}
				}
			}		
		}
	}
	
	bool EndTouch(Touch touch)
	{
		if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			return true;
		else
			return false;
	}
}
