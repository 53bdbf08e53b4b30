/*
 * Runs a horizontal slider whose dot moves along a line sprite and reports a value from 0 to 1 to
 * registered listeners. Start finds the line's end points, adds colliders and puts the dot at
 * value 1. In Update a mouse press on the dot, or else on the line, starts a drag; the dot then
 * follows the mouse, clamped to the line, until release, and each move recomputes the value and
 * notifies every listener.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("FENTEDOR Core/UI/Slider Controller")]
public class SliderController : MonoBehaviour 
{
	void Start()
	{
		InitBorder();
		InitColliders();
		
		if(changeSliderValueListeners == null)
		{
			changeSliderValueListeners = new ArrayList();
		}
		
		SetPositionByValue(1.0f);
		currentState = State.eNone;
	}
	
	void InitBorder()
	{
		float lineWidth = sliderLine.renderer.bounds.size.x;
		// The ends of the line are its centre plus or minus half its rendered width; for example a
		// centre at 0 with width 4 gives MIN_X -2 and MAX_X 2.
		MIN_X = sliderLine.transform.position.x - lineWidth / 2.0f;
		MAX_X = sliderLine.transform.position.x + lineWidth / 2.0f;		
	}
	
	void InitColliders()
	{		
		BoxCollider sliderLineCollider = sliderLine.AddComponent<BoxCollider> ();
		// The colliders are half again taller (and for the dot also wider) than the sprites, which
		// makes them easier to hit.
		sliderLineCollider.size = new Vector3(sliderLine.renderer.bounds.size.x, sliderLine.renderer.bounds.size.y*1.5f, 0.1f);		
		
		BoxCollider sliderDotCollider = sliderDot.AddComponent<BoxCollider> ();
		sliderDotCollider.size = new Vector3(sliderDot.renderer.bounds.size.x*1.5f, sliderDot.renderer.bounds.size.y*1.5f, 0.1f);
	}
	
	void SetPositionByValue(float sliderValue)
	{
		this.sliderValue = sliderValue;
		// Maps the value linearly onto the line: with MIN_X -2 and MAX_X 2, value 0.25 puts the
		// dot at x -1. This path does not notify listeners.
		sliderDot.transform.position = new Vector3(( (MAX_X - MIN_X) * sliderValue + MIN_X), sliderDot.transform.position.y, sliderDot.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Input.GetMouseButtonDown(0))
		{			
			// The dot is tested first; the line is tested only if the dot missed, so a press on
			// the dot never jumps it.
			HitDot();
			
			// give first priority
			if(currentState == State.eNone)
			{
				HitLine();
			}	
		}
		else if(Input.GetMouseButtonUp(0))
		{
			currentState = State.eNone;
		}
		else if(currentState == State.ePressedDot)
		{
			UpdatePosition();
		}
	}
	
	void HitDot()
	{
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(sliderDot.collider.Raycast(ray, out hit, 1e+08f))
		{
			currentState = State.ePressedDot;
		}
	}
	
	void HitLine()
	{
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(sliderLine.collider.Raycast(ray, out hit, 1e+08f))
		{
			// A press on the line moves the dot to the cursor at once and then drags it like a
			// press on the dot.
			UpdatePosition();
			currentState = State.ePressedDot;
		}	
	}
		
	void UpdatePosition()
	{
		Vector3 mousePos = viewCamera.ScreenToWorldPoint(Input.mousePosition);
		// The cursor's world x is clamped to the line, so the dot never leaves its ends.
		if(mousePos.x >= MIN_X && mousePos.x <= MAX_X)
		{
			sliderDot.transform.position = new Vector3(mousePos.x, sliderDot.transform.position.y, sliderDot.transform.position.z);
		}
		else if(mousePos.x < MIN_X)
		{
			sliderDot.transform.position = new Vector3(MIN_X, sliderDot.transform.position.y, sliderDot.transform.position.z);
		}
		else if(mousePos.x > MAX_X)
		{
			sliderDot.transform.position = new Vector3(MAX_X, sliderDot.transform.position.y, sliderDot.transform.position.z);
		}
		
		UpdateValue();
	}
	
	void UpdateValue()
	{
		// Inverse of SetPositionByValue: a dot at x 1 on a line from -2 to 2 gives (1 + 2) / 4 =
		// 0.75.
		sliderValue = (sliderDot.transform.position.x - MIN_X) / (MAX_X - MIN_X);
		foreach(IChangeSliderListener listener in changeSliderValueListeners)
		{
			listener.ChangeSliderValue(sliderValue);
		}
	}
	
	public float GetValue()
	{    
		return sliderValue;
	} 
		
	public void AddChangeSliderListener(IChangeSliderListener listener)
	{
		// The list is created lazily here as well, so listeners can register before Start has run.
		if(changeSliderValueListeners == null)
		{
			changeSliderValueListeners = new ArrayList();
		}
		
		changeSliderValueListeners.Add(listener);
	}
	
	public void RemoveChangeSliderListener(IChangeSliderListener listener)
	{
		changeSliderValueListeners.Remove(listener);
	}
	
	
    public GameObject sliderLine;
    public GameObject sliderDot;
    public Camera viewCamera;
	private float MIN_X;
	private float MAX_X;		
		
	
	ArrayList changeSliderValueListeners;	
		
	State currentState;
	float sliderValue;
	
	enum State
	{
		eNone=0,
		ePressedDot,
		ePressLine,
	}
}
