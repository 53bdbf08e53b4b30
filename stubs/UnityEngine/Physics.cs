// Stand-in for Unity (UnityEngine): rays, box colliders, rigidbodies (gravity, velocity) and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Ray
{
    Vector3 o, d;
    public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
    public Vector3 origin { get { return o; } set { o = value; } }
    public Vector3 direction { get { return d; } set { d = value.normalized; } }
    public Vector3 GetPoint(float distance) => o + d * distance;
}

public struct RaycastHit
{
    public Collider collider { get; set; }
    public Vector3 point { get; set; }
    public float distance { get; set; }
    public Transform transform => collider != null ? collider.transform : null;
}

public struct LayerMask
{
    internal static readonly Dictionary<string, int> added = new Dictionary<string, int>();
    static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
    public int value;
    public static implicit operator int(LayerMask m) => m.value;
    public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    public static int NameToLayer(string name)
    {
        int i = Array.IndexOf(builtIn, name);
        if (i >= 0) return i;
        return name != null && added.TryGetValue(name, out i) ? i : -1;
    }
}

public class Collider : Component
{
    public bool enabled = true;
    internal virtual Vector3 localCenter => Vector3.zero;
    internal virtual Vector3 localSize => Vector3.one;
    internal bool Live => enabled && !destroyed && go.activeInHierarchy;
    public Rigidbody attachedRigidbody
    {
        get { for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
    }
    // World AABB of the box.
    public Bounds bounds
    {
        get
        {
            Vector3 c = localCenter, e = localSize * 0.5f;
            var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
    }
    public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = new RaycastHit();
        if (!Live) return false;
        // The ray in the box's own space keeps its parameter: points o + t d map to o' + t d'.
        Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
        Vector3 min = localCenter - localSize * 0.5f, max = localCenter + localSize * 0.5f;
        float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
        for (int a = 0; a < 3; a++)
        {
            if (Math.Abs(d[a]) < 1e-9f) { if (o[a] < min[a] || o[a] > max[a]) return false; continue; }
            float u = (min[a] - o[a]) / d[a], v = (max[a] - o[a]) / d[a];
            if (u > v) { float s = u; u = v; v = s; }
            t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
            if (t0 > t1) return false;
        }
        // A ray whose origin lies inside the box hits its far face here, unlike Unity, whose
        // raycasts do not detect a collider that contains the ray origin.
        float t = t0 >= 0 ? t0 : t1;
        if (t < 0 || t > maxDistance) return false;
        hit = new RaycastHit { collider = this, point = ray.GetPoint(t), distance = t };
        return true;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
    public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
    internal override Vector3 localCenter => center;
    internal override Vector3 localSize => size;
}

public class Rigidbody : Component
{
    public bool useGravity = true, isKinematic, freezeRotation;
    public Vector3 velocity;
}

public static class Physics
{
    public const int DefaultRaycastLayers = ~4;
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit(); bool found = false;
        foreach (Collider c in Colliders())
        {
            RaycastHit h;
            if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out h, maxDistance)) continue;
            if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
        }
        return found;
    }

    static List<Collider> Colliders()
    {
        var l = new List<Collider>();
        foreach (GameObject g in Host.objects)
            if (g.activeInHierarchy) foreach (Component c in g.comps) if (c is Collider && ((Collider)c).Live) l.Add((Collider)c);
        return l;
    }

    internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

    internal static void Step(float dt)
    {
        foreach (GameObject g in Host.objects.ToArray())
        {
            if (!g.activeInHierarchy) continue;
            var r = g.GetComponent<Rigidbody>();
            if (r == null || r.isKinematic) continue;
            if (r.useGravity) r.velocity += gravity * dt;
            g.transform.position += r.velocity * dt;
        }
        List<Collider> cs = Colliders();
        Rigidbody[] rbs = cs.Select(c => c.attachedRigidbody).ToArray();
        var bounds = new Bounds?[cs.Count];
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                Rigidbody a = rbs[i], b = rbs[j];
                if (((object)a == null && (object)b == null) || (object)a == b || cs[i].gameObject == cs[j].gameObject) continue;
                bounds[i] = bounds[i] ?? cs[i].bounds; bounds[j] = bounds[j] ?? cs[j].bounds;
                // Overlap is tested on world bounding boxes, and every overlapping pair counts as
                // a trigger contact while bodies pass through each other, unlike Unity, which
                // tests the real shapes, sends trigger messages only when one collider is a
                // trigger and otherwise resolves the collision.
                if (bounds[i].Value.Intersects(bounds[j].Value)) now.Add((cs[i], cs[j]));
            }
        // Only enter and exit messages are sent, whereas Unity also sends OnTriggerStay on each
        // step that a pair keeps touching.
        foreach (var p in now) if (!touching.Contains(p)) Tell(p, "OnTriggerEnter");
        foreach (var p in touching) if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Tell(p, "OnTriggerExit");
        touching = now;
    }
    static void Tell((Collider, Collider) p, string msg)
    {
        if (!p.Item1.Live || !p.Item2.Live) return;
        Notify(p.Item1, p.Item2, msg);
        if (p.Item1.Live && p.Item2.Live) Notify(p.Item2, p.Item1, msg);
    }
    static void Notify(Collider self, Collider other, string msg)
    {
        var targets = new List<GameObject> { self.gameObject };
        Rigidbody r = self.attachedRigidbody;
        if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
        foreach (GameObject g in targets)
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Host.Send(c, msg, other);
    }
}
