/*
 * Shows a draggable debug window with the build version, a frames-per-second readout and a button
 * that toggles GameConstants.IsDebug, all only while _isDebug is set. Awake keeps one instance
 * alive across scene loads. Update averages per-frame rates over updateInterval seconds into the
 * _format text that the window draws, and Start builds the version text once from the three
 * version fields.
 */
using UnityEngine;
using System;

public class DebugInfo : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public GUIStyle textStyle = new GUIStyle();
	private Rect windowRect = new Rect (Screen.width*0.01f, Screen.height * 0.05f, Screen.width * 0.275f, Screen.height * 0.175f);
	[SerializeField]
	private bool _isDebug;
	private float _accum = 0; // FPS accumulated over the interval
	private int _frames = 0; // Frames drawn over the interval
	private float _timeleft; // Left time for current interval
	private string _format;
	private string _bundleVersion;

	public string MAJOR_version;
	public string MINOR_version;
	public string PATCH_version;

	public void Awake()
	{
		// The object is marked persistent first; if another DebugInfo already exists, this new one
		// destroys its own GameObject, leaving the first.
		DontDestroyOnLoad(this);
		if (DebugInfo.FindObjectsOfType(this.GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}

	void  Start()
	{
		Debug.Log("Start FPS");
        _bundleVersion = String.Format ("{0}.{1}.{2}", MAJOR_version, MINOR_version, PATCH_version);
		}

	void OnLevelWasLoaded(int level)
	{
		// Restarts the averaging interval after each scene load; before the first load it is zero,
		// so the first debug frame closes an interval at once.
		_timeleft = updateInterval;
	}

	void  Update()
	{
		if (_isDebug) {
			_timeleft -= Time.deltaTime;
			// Time.deltaTime is scaled by timeScale, so this ratio is the unscaled rate of this
			// frame. For example, 30 frames at 60 per second give _accum 1800, and 1800 / 30 shows
			// "60.00 FPS".
			_accum += Time.timeScale / Time.deltaTime;
			++_frames;

			// Interval ended - update GUI text and start new interval
			if (_timeleft <= 0.0) {
				// display two fractional digits (f2 format)
				float fps = _accum / _frames;
				_format = string.Format ("{0:F2} FPS", fps);
				_timeleft = updateInterval;
				_accum = 0.0F;
				_frames = 0;
			}
		}
	}

	void OnGUI()
	{
		if (_isDebug) {
			// GUI.Window returns the rectangle after any drag, so storing it keeps the window
			// where the user left it.
			windowRect = GUI.Window(0, windowRect, WindowFunction, "Debug Info");
		}
	}
	
	void WindowFunction(int windowID) 
	{
		GUI.Label (new Rect(windowRect.width*0.1f, windowRect.height*0.25f,
                        						windowRect.width*0.5f, windowRect.height*0.25f), "Ver " + _bundleVersion, textStyle);
		GUI.Label (new Rect(windowRect.width*0.1f, windowRect.height*0.525f, 
                      						windowRect.width*0.5f, windowRect.height*0.25f),_format, textStyle);
		if(!GameConstants.IsDebug)
		{
			if(GUI.Button(new Rect(windowRect.width*0.05f, windowRect.height*0.7f,
			                      windowRect.width*0.9f, windowRect.height*0.3f), "Enable GameDebug"))
			{
				GameConstants.IsDebug = true;
			}
		}
		else
		{
			
			if(GUI.Button(new Rect(windowRect.width*0.05f, windowRect.height*0.7f,
			                      windowRect.width*0.9f, windowRect.height*0.3f), "Disable GameDebug"))
			{
				GameConstants.IsDebug = false;
			}
		}
        // DragWindow takes a rectangle in window coordinates, so this area makes most of the
        // window a drag handle.
        GUI.DragWindow(new Rect(0, 0, Screen.width - windowRect.width, Screen.height - windowRect.height));
	}

}
