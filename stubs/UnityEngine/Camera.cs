// Stand-in for Unity (UnityEngine): Camera (orthographic or perspective projection), Screen, Input, Touch.
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public bool orthographic;
    public float orthographicSize = 5f, fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
    float? _aspect;
    public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

    public static Camera main
    {
        get
        {
            foreach (GameObject g in Host.objects)
                if (g.tag == "MainCamera" && g.activeInHierarchy)
                    foreach (Component c in g.comps) if (c is Camera && ((Camera)c).enabled && !c.destroyed) return (Camera)c;
            return null;
        }
    }
    public static Camera mainCamera => main;

    // Half extents of the view at distance 1 (perspective) or absolute (orthographic).
    Vector2 Half { get { float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector2(h * aspect, h); } }
    Vector2 Ndc(Vector3 s) => new Vector2(s.x / Screen.width * 2f - 1f, s.y / Screen.height * 2f - 1f);

    public Ray ScreenPointToRay(Vector3 p)
    {
        Transform t = transform; Vector2 n = Ndc(p), h = Half;
        Vector3 side = t.right * (n.x * h.x) + t.up * (n.y * h.y);
        return orthographic ? new Ray(t.position + side, t.forward) : new Ray(t.position, t.forward + side);
    }
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        Transform t = transform; Vector2 n = Ndc(p), h = Half;
        Vector3 side = t.right * (n.x * h.x) + t.up * (n.y * h.y);
        return t.position + t.forward * p.z + (orthographic ? side : side * p.z);
    }
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Transform t = transform; Vector3 d = p - t.position; Vector2 h = Half;
        float z = Vector3.Dot(d, t.forward), k = orthographic ? 1f : z;
        float nx = Vector3.Dot(d, t.right) / (h.x * k), ny = Vector3.Dot(d, t.up) / (h.y * k);
        return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
    }
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    static Vector3 mouse;
    static bool pressed, downNext, upNext, down, up;
    internal static Touch[] pendingTouches = new Touch[0];
    static Touch[] current = new Touch[0];
    public static Vector3 mousePosition => mouse;
    public static bool GetMouseButton(int button) => button == 0 && pressed;
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
    public static Touch[] touches => (Touch[])current.Clone();
    public static int touchCount => current.Length;
    public static Touch GetTouch(int index) => current[index];

    internal static void Set(Vector2 p, bool press)
    {
        mouse = new Vector3(p.x, p.y, 0);
        if (press && !pressed) downNext = true;
        if (!press && pressed) upNext = true;
        pressed = press;
    }
    internal static void BeginFrame() { down = downNext; up = upNext; downNext = upNext = false; current = pendingTouches; pendingTouches = new Touch[0]; }
    internal static void EndFrame() { down = up = false; current = new Touch[0]; }
    internal static void Reset() { mouse = Vector3.zero; pressed = downNext = upNext = down = up = false; pendingTouches = current = new Touch[0]; }
}
