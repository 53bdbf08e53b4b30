/*
 * Sets the object's starting tilt around x from the serialized rotX value and places it at a fixed
 * position at start. Update does nothing each frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    private Vector2 velocity;

    private Vector3 offset;

    [SerializeField]
    private float offsetX = 0f;

    [SerializeField]
    private float offsetY = 0f;

    [SerializeField]
    private float offsetZ = 0f;

    [SerializeField]
    private float rotX = 0f;

    public byte transition = 0;

    private float transitionStarted = 0f;

    private Vector3 startPos;

    private Vector3 endPos;

    private Quaternion startRot;

    private Quaternion endRot;

    private void Start()
    {
        // Assigning eulerAngles replaces the whole rotation, so y and z tilt are set to zero.
        transform.eulerAngles = new Vector3(rotX, 0f, 0f);
        // The start position is fixed at height 6.8 and does not depend on the target or the
        // offsets.
        transform.position = new Vector3(0f, 6.8f, 0f);
    }

    private void Update()
    {
    }
}
