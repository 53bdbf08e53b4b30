/*
 * Places the Transforms in obj along a vertical line in local space and scrolls them with a
 * SwipeControlY, which one page per object. Start sets up the swipe control for the whole screen
 * with the last object as the first page. Update then puts each object at a spacing of xDist /
 * maxValue, shifted by the control's smoothValue, and can hide objects outside a band.
 */
using UnityEngine;

[AddComponentMenu("FENTEDOR Core/UI/Swipe Controller")]
public class SwipeController : MonoBehaviour {
	
	public Transform[] obj = new Transform[0];	
	public SwipeControlY swipeCtrl;
	public float maxXPos = 115;
    public float minXPos;
	private float swipeSmoothFactor = 1;
	
	public bool useBorder;
	public float upBorder;
	public float downBorder;
	
	private float xDist;
	
	// Use this for initialization
	void Start () {
		//init value
		xDist = maxXPos - minXPos;
		
		if (!swipeCtrl) {
			swipeCtrl = gameObject.AddComponent<SwipeControlY>();
		}
		
		swipeCtrl.skipAutoSetup = true;
		swipeCtrl.clickEdgeToSwitch = false;
		swipeCtrl.SetMouseRect(new Rect(0,0,Screen.width, Screen.height));
		swipeCtrl.maxValue = obj.Length-1;
		// Both the current and the start page are the last index, so the view opens on the last
		// object.
		swipeCtrl.currentValue = swipeCtrl.maxValue;
		swipeCtrl.startValue = swipeCtrl.maxValue;				
		// One page takes a drag of Screen.width / maxValue pixels.
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;			
		swipeCtrl.Setup();
		
		swipeSmoothFactor = 1f / swipeCtrl.maxValue;

	}
	
	// Update is called once per frame
	void Update () {
		
		for(int i=0 ; i < obj.Length; ++i)
		{
			// y = minXPos + (i - smoothValue) * xDist / maxValue; with 3 objects, minXPos 0 and
			// maxXPos 115 at smoothValue 2, objects 2, 1 and 0 go to 0, -57.5 and -115.
			obj[i].localPosition = new Vector3(obj[i].localPosition.x, minXPos + 
                                                    			(i * (xDist * swipeSmoothFactor)) - (swipeCtrl.smoothValue * swipeSmoothFactor * xDist),
                                                    			obj[i].localPosition.z);
			
			if(useBorder)
			{
				// Objects outside the band from downBorder to upBorder are scaled to zero, which
				// hides them without disabling them.
				if(obj[i].localPosition.y >= downBorder
				&& obj[i].localPosition.y <= upBorder)
				{
					obj[i].localScale = new Vector3(1f,1f,1f);
				}
				else
				{
					obj[i].localScale = new Vector3(0f,0f,0f);
				}
			}
		}
		
	}
}
