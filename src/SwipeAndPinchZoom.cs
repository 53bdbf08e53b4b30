/*
 * Moves this transform from FingerGestures touch events. One-finger drags and double-taps set
 * target offsets along world X and Z, pinches set the height within two altitude limits, and
 * two-finger drags build up a pan offset. Handlers write only the Ideal values. Apply runs once in
 * Start, then each LateUpdate unless PauseUpdate is set: it eases the current values toward the
 * Ideal ones and places the transform at the target's X and Z plus those offsets. The finger down
 * and up handlers track touching finger ids and set the isZooming and isDrag flags on GameFacade's
 * model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("SwipeAndPinchZoom")]
public class SwipeAndPinchZoom : MonoBehaviour
{
	public enum PanMode
	{
		Disabled,
		OneFinger,
		TwoFingers,
	}

	public bool PauseUpdate = false;

	public float initialDistance = 10.0f;
	public float minDistance = 1.0f;
	public float maxDistance = 20.0f;
	public float moveSpeed = 10.0f;

	public Transform target;

	public bool clampSceneSwipe = true;

	public float minPitch = -20;
	public float maxPitch = 80;

	public bool allowPinchZoom = true;
	public float pinchZoomSensitivity = 0.1f;

	public bool smoothMotion = true;
	public float smoothZoomSpeed = 3;
	public float smoothMovepeed = 4;

	public bool allowPanning = false;
	public float panningSensitivity = 1.0f;
	public bool smoothPanning = true;
	public float smoothPanningSpeed = 8f;
	public bool invertPanningDirections = false;
	public Transform panningPlane;

	private float lastPanTime = 0;

	/// <summary>
	/// Apply adds moveZ to the target's X and moveX to its Z.
	/// </summary>
	private float moveZ = 0;
	private float moveX = 0;

	private float distance = 10.0f;
	private Vector3 idealPanOffset = Vector3.zero;
	private Vector3 panOffset = Vector3.zero;

	private float GetCameraSizePercentCoef()
	{
		return maxDistance / distance;
	}

	public float Distance { get { return distance; } }

	private float idealDistance;
	public float IdealDistance
	{
		get { return idealDistance; }
		// Out-of-range values are clamped, e.g. 25 becomes 20 with the default limits.
		set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
	}
	
	public float Yaw { get { return moveZ; } }
	
	/// <summary>
	/// offsetX and offsetZ are the home offsets restored by Start, double-tap and Reset.
	/// </summary>
	[SerializeField]
	private float offsetX;
	[SerializeField]
	private float offsetZ;
	private float idealMoveZ;
	public float IdealMoveZ
	{
		get { return idealMoveZ; }
		// The limits are read on each assignment, e.g. with limits -5 and 5, assigning 7 stores 5.
		set { idealMoveZ = clampSceneSwipe ? ClampPosition(value, limitLeft, limitRight) : value; }
	}
	
	public float Pitch { get { return moveX; } }

	private float idealMoveX;
	public float IdealMoveX
	{
		get { return idealMoveX; }
		set { idealMoveX = clampSceneSwipe ? ClampPosition(value, limitBot, limitTop) : value; }
	}

	public Vector3 IdealPanOffset
	{
		get { return idealPanOffset; }
		set { idealPanOffset = value; }
	}
	
	public Vector3 PanOffset { get { return panOffset; } }

	[SerializeField]
	private float limitLeft = -5;
	[SerializeField]
	private float limitRight = 5;
	[SerializeField]
	private float limitTop = 5;
	[SerializeField]
	private float limitBot = -5;
	[SerializeField]
	private float minAltitude = 3.5f;
	[SerializeField]
	private float maxAltitide = 9f;
	private float zoomOffsetValue = 0.15f;

	// Use this for initialization
	private void Start()
	{
		// Only the current height is kept; X and Z are set again by Apply.
		transform.position = new Vector3(0, transform.position.y, 0);

		// panningPlane supplies the right and up axes for two-finger panning.
		if (!panningPlane)
			panningPlane = transform;

		// An assignment expression yields its right-hand value, so moveZ gets the raw offsetZ
		// while IdealMoveZ stores the clamped one; with offsetZ 8 and limits of ±5, moveZ starts
		// at 8 and eases to 5.
		moveZ = IdealMoveZ = offsetZ;
		moveX = IdealMoveX = offsetX;

		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}

		Apply();
	}

	/// <summary>
	/// OnDisable removes exactly these handlers, so a disabled component gets no gesture events.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnDoubleTap += FingerGestures_OnDoubleTap;
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
		FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;

		FingerGestures.OnFingerDown += FingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp += FingerGesturesOnFingerUp;
	}

	void OnDisable()
	{
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
		FingerGestures.OnDoubleTap -= FingerGestures_OnDoubleTap;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
		FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMove;

		FingerGestures.OnFingerDown -= FingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp -= FingerGesturesOnFingerUp;
	}


	/// <summary>
	/// Holds the ids of fingers currently down. It is created lazily by InitFingersList, and a
	/// duplicate id is never added.
	/// </summary>
	private List<int> _activeFingers;

	private void InitFingersList()
	{
		if (_activeFingers == null)
			_activeFingers = new List<int>();
	}

	void FingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		InitFingersList();

		// A new touch cancels a pending flag clear, so touching again within half a second keeps
		// the flags set.
		StopCoroutine("WaitForTouchDelay");

		if (!_activeFingers.Contains(fingerIndex))
		{
			_activeFingers.Add(fingerIndex);
		}

		if (_activeFingers.Count >= 2)
		{
			GameFacade.instance.model.isZooming = true;
			GameFacade.instance.model.isDrag = true;
		}
	}

	void FingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		InitFingersList();

		if (_activeFingers.Contains(fingerIndex))
		{
			_activeFingers.Remove(fingerIndex);
		}

		CheckFingerCount();
	}

	private float _delta = 0f;

	void CheckFingerCount()
	{
		if (_activeFingers.Count >= 2)
		{
			GameFacade.instance.model.isZooming = true;
			GameFacade.instance.model.isDrag = true;
		}
		else if (_activeFingers.Count == 0)
		{
			StopCoroutine("WaitForTouchDelay");
			StartCoroutine("WaitForTouchDelay");
		}
	}

	IEnumerator WaitForTouchDelay()
	{
		yield return new WaitForSeconds(0.5f);

		// Exits without clearing if a finger is down when the wait ends.
		if (_activeFingers.Count >= 1) yield break;

		GameFacade.instance.model.isZooming = false;
		GameFacade.instance.model.isDrag = false;
	}

	void FingerGestures_OnDoubleTap(Vector2 fingerPos)
	{
		// Only the Ideal values reset, so Apply eases the transform back home.
		IdealMoveZ = offsetZ;
		IdealMoveX = offsetX;
	}

	void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 delta)
	{
		// Uses the mouse position, not fingerPos. A drag that starts over a GUI-layer collider
		// leaves slideTime unchanged.
		Ray ray = GameFacade.instance.cameraUI.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider.gameObject.layer == LayerMask.NameToLayer("GUI"))
		{
			return;
		}

		slideTime = Time.time;
	}

	float slideTime;
	void FingerGestures_OnDragEnd(Vector2 fingerPos)
	{
		// Marks isDrag for any drag longer than 0.1 s, and offDrag clears it 0.2 s later.
		if (Time.time - slideTime > 0.1f && GameFacade.instance != null)
		{
			GameFacade.instance.model.isDrag = true;
		}

		Invoke("offDrag", 0.2f);
	}

	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (GameFacade.instance == null) return;

		Ray ray = GameFacade.instance.cameraUI.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider.gameObject.layer == LayerMask.NameToLayer("GUI"))
		{
			return;
		}
		 
		// One-finger drags are ignored for 0.25 s after a two-finger pan.
		if (Time.time - lastPanTime < 0.25f) return;

		if (target)
		{
			// With moveSpeed 10 and delta.x 40, IdealMoveZ drops by 2 before clamping, so the
			// offset moves against the finger.
			IdealMoveZ -= delta.x * moveSpeed * 1f / 200f;
			IdealMoveX -= delta.y * moveSpeed * 1f / 200f;
		}
	}

	void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (allowPinchZoom)
		{
			_delta = delta;
			StopCoroutine("SmoothZoom");
			StartCoroutine(SmoothZoom(delta));
		}
	}

	/// <summary>
	/// There is no yield return, so StartCoroutine runs this to completion at once.
	/// </summary>
	IEnumerator SmoothZoom(float delta)
	{
		Vector3 start = transform.position;
		float offset;

		if (delta > 0)
		{
			offset = -zoomOffsetValue;
		}
		else if (delta < 0)
		{
			offset = zoomOffsetValue;
		}
		else yield break;

		float endY = start.y;

		// With height 6 and delta 100, endY is 6 - 0.5 = 5.5, so a positive pinch lowers the
		// transform.
		endY += (delta * (1f / 200f) * (-1));

		if (endY < minAltitude) endY = minAltitude;
		else if (endY > maxAltitide) endY = maxAltitide;

		// Exits when clamping leaves the height unchanged.
		if (endY == transform.position.y) yield break;

		transform.position = new Vector3(transform.position.x, endY, transform.position.z);
	}

	void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (allowPanning)
		{
			// With sensitivity 1 and delta (50, 0), panDelta is -1 times panningPlane.right.
			Vector3 panDelta = panningSensitivity * -0.02f * (panningPlane.right * delta.x + panningPlane.up * delta.y);

			if (invertPanningDirections)
				IdealPanOffset -= panDelta;
			else
				IdealPanOffset += panDelta;

			// The time is recorded so that FingerGestures_OnDragMove can skip drags right after a
			// pan.
			lastPanTime = Time.time;
		}
	}

	/// <summary>
	/// Each frame, Lerp covers Time.deltaTime times speed of the remaining gap. At 60 fps with
	/// speed 4 that is about 0.067; a factor of 1 or more snaps. Height is never changed here.
	/// </summary>
	void Apply()
	{
		if (smoothMotion == true)
		{
			moveZ = Mathf.Lerp(moveZ, IdealMoveZ, Time.deltaTime * smoothMovepeed);
			moveX = Mathf.Lerp(moveX, IdealMoveX, Time.deltaTime * smoothMovepeed);
		}
		else
		{
			moveZ = IdealMoveZ;
			moveX = IdealMoveX;
		}

		if (smoothPanning == true)
		{
			panOffset = Vector3.Lerp(panOffset, idealPanOffset, Time.deltaTime * smoothPanningSpeed);
		}
		else
		{
			panOffset = idealPanOffset;
		}

		transform.position = new Vector3(target.position.x + moveZ, transform.position.y, target.position.z + moveX);
	}

	/// <summary>
	/// This runs after all Update calls, so the target's movement in this frame is already applied.
	/// </summary>
	private void LateUpdate()
	{
		if (!PauseUpdate)
		{
			Apply();
		}
	}

	private static float ClampPosition(float position, float min, float max)
	{
		return Mathf.Clamp(position, min, max);
	}

	/// <summary>
	/// The pitch is set to 52 degrees, and both current and Ideal offsets return to the home
	/// offsets.
	/// </summary>
	public void Reset()
	{
		gameObject.transform.eulerAngles = new Vector3(52, 0, 0);

		moveZ = IdealMoveZ = offsetZ;
		moveX = IdealMoveX = offsetX;

		ResetPanning();
	}

	public void ResetPanning()
	{
		IdealPanOffset = Vector3.zero;
	}

	/// <summary>
	/// Called by name through Invoke from FingerGestures_OnDragEnd.
	/// </summary>
	void offDrag()
	{
		GameFacade.instance.model.isDrag = false;
	}
}
