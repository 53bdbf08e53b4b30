/*
 * Reports whether the player is pressing on this object, for mouse or touch input. Start makes
 * sure the object has a collider to hit. isTouch casts a ray from the screen point through the
 * camera that renders the object, and tests it against that collider only. The camera is found by
 * walking up the parent chain and falls back to Camera.main; the result is cached.
 */
using UnityEngine;

 
public class TouchBehaviour : BaseBehaviour
{
	private Camera _viewCamera;

    public override void Start()
    {
        // We give all objects own collider to handle user input,
        // and check if it's touched.
        if (collider == null)
        {
            BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();

            Vector3 extents = boxCollider.extents;
            // A z extent of 0.2 is a half-size, so the box is 0.4 deep.
            extents.z = 0.2f;
            boxCollider.extents = extents;
        }
    }

    public override void dealloc()
    {
        base.dealloc();
    }
   
    protected virtual bool isTouch
    {
        get
        {
            if (Input.touchCount == 0)
            {
                // With no touches, the left mouse button counts only while it is held.
                if (!Input.GetMouseButton(0))
                    return false;

                return isTouchByPosition(Input.mousePosition);
            }
            else
            {
                // Only the first touch is tested, since the loop returns on its first pass.
                foreach (Touch touch in Input.touches)
                {
                    return isTouchByPosition(touch.position);
                }

                return false;
            }            
        }
    }

    private bool isTouchByPosition(Vector3 location)
    {
        Ray ray = viewCamera.ScreenPointToRay(location);

        RaycastHit hit;

        // The ray is tested against this object's own collider only, so objects in front of it do
        // not block it.
        return collider.Raycast(ray, out hit, 100000000f);
    }

    private Camera viewCamera
    {
        get
        {
            if (_viewCamera != null)
            {
                return _viewCamera;
            }

            Transform parent = transform;

            // The loop stops at the nearest ancestor, starting with this transform, that has a
            // camera, or at the root.
            while (parent && parent.camera == null)
            {
                parent = parent.parent;
            }

            if (parent && parent.camera != null)
            {
                _viewCamera = parent.camera;
            }
            
            // If nothing was found, the cache stays empty, so Camera.main is looked up again on
            // every call.
            if (_viewCamera == null)
            {
                _viewCamera = Camera.main;
            }

            return _viewCamera;
        }
    }
}
