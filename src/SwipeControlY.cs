/*
 * Turns vertical mouse or touch drags into a paging value: smoothValue is a continuous page
 * position and currentValue the whole page it settles on, from 0 to maxValue. Setup, called from
 * Start after a short delay unless skipAutoSetup is set, derives pixels per page and default
 * rectangles. Update moves smoothValue with the pointer while it is held, chooses a new
 * currentValue on release from the drag's momentum, and otherwise eases smoothValue toward
 * currentValue.
 */
using UnityEngine;
using System.Collections;

public class SwipeControlY : MonoBehaviour {
	
	public bool debug;
	public bool controlEnabled = true;
	public bool allowInput = true;	
	public bool skipAutoSetup = false;
	public bool clickEdgeToSwitch = true;	
	public float partWidth;
	public int startValue;
	public int currentValue;
	public int maxValue;
	public Rect mouseRect;
	public Rect upEdgeRectForClickSwitch;
	public Rect downEdgeRectForClickSwitch;	
	public Matrix4x4 matrix = Matrix4x4.identity;
	private bool touched = false;
	private int mouseStartArea = 0;
	/// <summary>
	/// One start flag per finger id, so several fingers are tracked separately; ids from 5 up are
	/// ignored.
	/// </summary>
	private int[] fingerStartArea = new int[5];
	public float smoothValue;
	private float smoothStartPos;
	private float smoothDragOffset = 0.3f; /* minimum value - default:0.3 */
	private float lastSmoothValue;
	/// <summary>
	/// The last five smoothValue samples, newest first; their average gives the drag momentum used
	/// on release.
	/// </summary>
	private float[] prevSmoothValue = new float[5];
	private float realtimeStamp;
	public float maxSpeed = 40; //set this according to your needs if you can feel a lag when you stop your touch (default was 20)
	private float yVelocity;
	private float partFactor = 1f;
	
	private Vector2 mStartPos;
	private Vector3 pos;
	private Vector2 tPos;

	IEnumerator Start() {
		yield return new WaitForSeconds(0.2f);
		
		if (!skipAutoSetup) 
		{
			Setup();
		}
	}

	public void Setup() {
		
		// partWidth is the drag distance for one page, so partFactor turns pixels into pages;
		// partWidth 200 makes a 100 pixel drag move half a page.
		partFactor = 1f / partWidth;	
		// smoothValue takes currentValue before currentValue is set to startValue, so the view
		// starts from the old page and eases to startValue.
		smoothValue = currentValue;	
		currentValue = startValue;
                       
		// An all-zero rectangle counts as unset, for the mouse rectangle and for the edge
		// rectangles alike.
		if (mouseRect != new Rect (0, 0, 0, 0)) 
		{
			SetMouseRect(mouseRect);
		}	
		
		if (upEdgeRectForClickSwitch == new Rect(0, 0, 0, 0)) 
		{
			CalculateEdgeRectsFromMouseRect();			
		}
		
		if (matrix == Matrix4x4.zero) 
		{
			matrix = Matrix4x4.identity.inverse;
		}

	}
	
	public void SetMouseRect(Rect myRect) { 
		mouseRect = myRect;
	}
	
	// do this if you've changed the mouse rect after setup
	public void CalculateEdgeRectsFromMouseRect() 
	{		
		CalculateEdgeRectsFromMouseRect(mouseRect);
	}
	
	public void CalculateEdgeRectsFromMouseRect(Rect myRect)
	{
		// Splits the rectangle into left and right halves: mouseRect (0,0,800,600) gives an up
		// rect (0,0,400,600) and a down rect (400,0,400,600).
		upEdgeRectForClickSwitch.x = myRect.x;
		upEdgeRectForClickSwitch.y = myRect.y;
		upEdgeRectForClickSwitch.width = myRect.width*0.5f;
		upEdgeRectForClickSwitch.height = myRect.height;
		downEdgeRectForClickSwitch.x = myRect.x+myRect.width*0.5f;
		downEdgeRectForClickSwitch.y = myRect.y;
		downEdgeRectForClickSwitch.width = myRect.width*0.5f;
		downEdgeRectForClickSwitch.height = myRect.height;
	}
	
	public void SetEdgeRects(Rect leftRect, Rect rightRect) 
	{
		upEdgeRectForClickSwitch = leftRect;
		downEdgeRectForClickSwitch = rightRect;
	}
	
	float GetAvgValue(float[] arr) 
	{
		float totalValue = 0;
		for (int i=0; i<arr.Length; ++i) 
		{
			totalValue += arr[i];
		}                                               
		// Averages the whole array; the history array always has five entries.
		return totalValue/arr.Length;
	}
	
	void FillArrayWithValue(float[] arr, float val) 
	{
		for (int i=0; i<arr.Length; ++i) {arr[i] = val;}
	}
	
	void Update() 
	{		
		if (controlEnabled) 
		{
			touched = false;
			if (allowInput) 
			{
				if(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
				{
					// Flips y so positions match GUI coordinates with the origin at the top, then
					// maps them through the inverse of matrix into the space of mouseRect.
					pos = new Vector3(Input.mousePosition[0], Screen.height - Input.mousePosition[1], 0f);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);
					if (Input.GetMouseButtonDown(0) && mouseRect.Contains(tPos)) 
					{		
						mouseStartArea = 1;
					}                  

					if (mouseStartArea == 1) 
					{
						touched = true;
						if (Input.GetMouseButtonDown(0)) 
						{
							mStartPos = tPos;
							// Sets the start so smoothValue stays unchanged at the moment of the
							// press: with smoothValue 2, partFactor 0.005 and y 100, the start is
							// 2.5, and dragging to y 300 gives 2.5 - 1.5 = 1.
							smoothStartPos = smoothValue + tPos.y * partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
						}
						
						smoothValue = smoothStartPos - tPos.y * partFactor;
						// The drag may pass either end by 0.12 of a page, which gives a small
						// overscroll before the value eases back.
						if (smoothValue < -0.12f)
						{
							smoothValue = -0.12f;
						}
						else if (smoothValue > maxValue+0.12f)
						{
							smoothValue = maxValue+0.12f;
						}
						if (Input.GetMouseButtonUp(0)) 
						{
							// A release under 5 pixels from the press counts as a tap, and a tap
							// on the up or down edge rectangle steps one page, kept within 0 to
							// maxValue.
							if ((tPos - mStartPos).sqrMagnitude < 25f) //this is your "swipe by clicking at the edges of the screen" action. you need to tap and not drag on the edge to switch to next page                            
							{
								if (clickEdgeToSwitch) 
								{
									if (upEdgeRectForClickSwitch.Contains(tPos)) 
									{
										currentValue--;
										if (currentValue < 0) 
										{
											currentValue = 0;
										}
									}
									else if(downEdgeRectForClickSwitch.Contains(tPos)) 
									{
										currentValue++;
										if (currentValue > maxValue) 
										{
											currentValue = maxValue;
										}
									}
								}
							} 
							else if (((currentValue) - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) > smoothDragOffset) || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) < -smoothDragOffset))
							{
								// The release point is projected by adding the last move,
								// smoothValue minus the history average. With currentValue 2,
								// smoothValue 1.6 and average 1.8, the projection is 1.4, which is
								// 0.6 away, more than 0.3, so the page becomes 1 and yVelocity
								// -0.2. A projection within 0.3 of currentValue keeps the page.
								currentValue = (int)Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
								yVelocity = smoothValue - GetAvgValue(prevSmoothValue); //initial y velocity that will be desired on release (you will notice this if you change it from the smoothdamp function)
								
								if (currentValue > maxValue) 
								{
									currentValue = maxValue;
								}
								else if (currentValue < 0) 
								{
									currentValue = 0;
								}
							}
							
							mouseStartArea = 0;
						}
						
						
			            // Shifts the history one step each frame while held, dropping the oldest
			            // sample and storing the current value at index 0.
			            for (int i=prevSmoothValue.Length-1; i>0; --i) 
						{
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}                                               
		        		prevSmoothValue[0] = smoothValue;						
						
					}   
				}
				
				// Touches use the same drag and release math as the mouse, each finger with its
				// own start flag, but without tap handling on the edges.
				foreach(Touch touch in Input.touches)
				{
					// Only the first five finger ids are tracked.
					if (touch.fingerId >= fingerStartArea.Length) continue;
					pos = new Vector3(touch.position.x, Screen.height - touch.position.y, 0f);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);
					if (touch.phase == TouchPhase.Began && mouseRect.Contains(tPos)) 
					{                
						fingerStartArea[touch.fingerId] = 1;
					}
					

					if (fingerStartArea[touch.fingerId] == 1) 
					{
						touched = true;
						if (touch.phase == TouchPhase.Began) 
						{
							smoothStartPos = smoothValue + tPos.y * partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
						}

						smoothValue = smoothStartPos - tPos.y * partFactor;
						if (smoothValue < -0.12f)
						{
							smoothValue = -0.12f;
						}
						else if (smoothValue > maxValue+0.12f)
						{
							smoothValue = maxValue+0.12f;
						}
						if (touch.phase == TouchPhase.Ended) 
						{
							if (((currentValue) - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) > smoothDragOffset) || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) < -smoothDragOffset))
							{
								currentValue = (int)Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
								yVelocity = smoothValue - GetAvgValue(prevSmoothValue); //initial y velocity that will be desired on release (you will notice this if you change it from the smoothdamp function)
								
								if (currentValue > maxValue) 
								{
									currentValue = maxValue;
								}
								else if (currentValue < 0) 
								{
									currentValue = 0;
								}
							}
						}

						
						for (int i=prevSmoothValue.Length-1; i>0; --i) 
						{
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}                                               
						prevSmoothValue[0] = smoothValue;

					}						
					
					
					// The finger's flag is cleared after its last frame is handled, so a later
					// touch with the same id must begin inside mouseRect again.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
					{
						fingerStartArea[touch.fingerId] = 0;
					}
				}

			}
			
			if (!touched) 
			{
				// Runs only when no pointer holds the view, easing toward currentValue from the
				// release velocity. The step time comes from real time since the previous frame.
				smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref yVelocity, 0.3f, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
			}

			realtimeStamp = Time.realtimeSinceStartup; //apparently facebook iOS app uses a modified version of Unity that uses Time.realtimeSinceStartup
													   //which makes Time.deltaTime give bad values so I made the entire calculation independent of delta time
		}
	}

	void OnGUI() {
		if (debug) 
		{
			if(Input.touchCount > 0)
			{
				// The touch label uses screen coordinates, so it is drawn before GUI.matrix is set
				// for the box.
				GUI.Label(new Rect(Input.GetTouch(0).position.x + 15, Screen.height - Input.GetTouch(0).position.y - 60, 200, 100), "pos : " + pos + "\n" + "tPos: "+tPos);
			}
			
			GUI.matrix = matrix;
			GUI.Box(mouseRect, GUIContent.none);
		}
	}
}
