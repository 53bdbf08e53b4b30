/*
 * Places this object once, in Start, at a screen point that the given camera turns into world
 * space: either fractions of the screen size or pixel offsets from a chosen edge.
 */
using UnityEngine;

public class CameraPositing : MonoBehaviour {
    public enum LeftRight {
        eLeft, eRight
    }

    public enum TopBot {
        eTop, eBot
    }
    
    private Transform myTransform;
    private float width;
    private float height;

    [SerializeField] private Camera camera;
    [SerializeField] private float relativePositionX;
    [SerializeField] private float relativePositionY;

    [SerializeField] private bool useOffset;
    [SerializeField] private LeftRight xSide;
    [SerializeField] private float offsetX;
    [SerializeField] private TopBot ySide;
    [SerializeField] private float offsetY;

    void Awake() {
        myTransform = transform;
        width = Screen.width;
        height = Screen.height;
    }

    void Start() {
        if (!useOffset) {
            // For example, relative 0.5, 0.5 on a 1280x720 screen gives screen point 640, 360; the
            // object's own z is passed as the distance from the camera.
            myTransform.position = camera.ScreenToWorldPoint(new Vector3(relativePositionX*width, relativePositionY*height, myTransform.position.z));
        } else {
            float x = 0.0f;
            if (xSide == LeftRight.eLeft) {
                x = offsetX;
            } else if (xSide == LeftRight.eRight) {
                // Right-side offsets count inward from the right edge: offsetX 50 on a 1280-wide
                // screen gives x 1230.
                x = Screen.width - offsetX;
            }
            float y = 0.0f;
            if (ySide == TopBot.eBot) {
                y = offsetY;
            } else if (ySide == TopBot.eTop) {
                y = Screen.height - offsetY;
            }
            myTransform.position = camera.ScreenToWorldPoint(new Vector3(x, y, myTransform.position.z));
        }
    }
}
