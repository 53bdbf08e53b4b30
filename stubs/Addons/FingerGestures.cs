// Stand-in for FingerGestures: a small recognizer that reads Input each frame and raises the static gesture events.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public static event System.Action<int, Vector2> OnFingerDown;
    public static event System.Action<int, Vector2, float> OnFingerUp;
    public static event System.Action<Vector2, Vector2> OnDragBegin;   // (pos, startPos)
    public static event System.Action<Vector2, Vector2> OnDragMove;    // (pos, delta since last frame)
    public static event System.Action<Vector2> OnDragEnd;
    public static event System.Action<Vector2> OnDoubleTap;
    public static event System.Action<Vector2, Vector2, float> OnPinchMove;       // (pos1, pos2, distance change)
    public static event System.Action<Vector2, Vector2> OnTwoFingerDragMove;      // (midpoint, midpoint delta)

    const float DragThreshold = 5f, DoubleTapTime = 0.3f;

    class Finger { public Vector2 start, last; public float downTime; public bool dragging, used; }
    struct Point { public int id; public Vector2 pos; public bool end; }

    [System.NonSerialized] readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();
    float lastTap = float.NegativeInfinity;
    int pairA = -1, pairB = -1;
    float pairDist;
    Vector2 pairMid;

    internal static void Reset()
    {
        OnFingerDown = null; OnFingerUp = null; OnDragBegin = null; OnDragMove = null;
        OnDragEnd = null; OnDoubleTap = null; OnPinchMove = null; OnTwoFingerDragMove = null;
    }

    void Update()
    {
        var now = new List<Point>();
        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
                now.Add(new Point { id = t.fingerId, pos = t.position, end = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled });
        }
        else if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
            now.Add(new Point { id = 0, pos = Input.mousePosition, end = Input.GetMouseButtonUp(0) && !Input.GetMouseButton(0) });

        foreach (Point p in now)
        {
            if (fingers.ContainsKey(p.id)) continue;
            fingers[p.id] = new Finger { start = p.pos, last = p.pos, downTime = Time.time };
            if (OnFingerDown != null) OnFingerDown(p.id, p.pos);
        }

        if (now.Count >= 2)
        {
            // Two fingers: no one-finger drag or tap for any finger down now.
            foreach (Finger f in fingers.Values)
            {
                if (f.dragging) { f.dragging = false; if (OnDragEnd != null) OnDragEnd(f.last); }
                f.used = true;
            }
            Vector2 a = now[0].pos, b = now[1].pos, mid = (a + b) * 0.5f;
            float dist = (a - b).magnitude;
            if (pairA == now[0].id && pairB == now[1].id)
            {
                if (dist != pairDist && OnPinchMove != null) OnPinchMove(a, b, dist - pairDist);
                if (mid != pairMid && OnTwoFingerDragMove != null) OnTwoFingerDragMove(mid, mid - pairMid);
            }
            pairA = now[0].id; pairB = now[1].id; pairDist = dist; pairMid = mid;
        }
        else
        {
            pairA = pairB = -1;
            if (now.Count == 1)
            {
                Finger f = fingers[now[0].id];
                Vector2 pos = now[0].pos;
                if (!f.used && (pos - f.start).magnitude > DragThreshold)
                {
                    f.dragging = f.used = true;
                    if (OnDragBegin != null) OnDragBegin(pos, f.start);
                }
                else if (f.dragging && pos != f.last && OnDragMove != null) OnDragMove(pos, pos - f.last);
            }
        }
        foreach (Point p in now) fingers[p.id].last = p.pos;

        // Fingers that ended this frame, or are no longer reported.
        foreach (int id in new List<int>(fingers.Keys))
        {
            int i = now.FindIndex(q => q.id == id);
            if (i >= 0 && !now[i].end) continue;
            Finger f = fingers[id];
            fingers.Remove(id);
            if (f.dragging && OnDragEnd != null) OnDragEnd(f.last);
            if (OnFingerUp != null) OnFingerUp(id, f.last, Time.time - f.downTime);
            if (f.used) continue;
            if (Time.time - lastTap <= DoubleTapTime)
            {
                lastTap = float.NegativeInfinity;
                if (OnDoubleTap != null) OnDoubleTap(f.last);
            }
            else lastTap = Time.time;
        }
    }
}
