// Stand-in for Unity (UnityEngine): Object (null-on-destroy, Destroy, Instantiate), attributes, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal static int nextId;
    internal int id = ++nextId;
    internal bool destroyed;
    string _name = "";
    public virtual string name { get { return _name; } set { _name = value; } }
    public int GetInstanceID() => id;
    static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static implicit operator bool(Object o) => !Dead(o);
    public static bool operator ==(Object a, Object b)
    {
        bool da = Dead(a), db = Dead(b);
        return da || db ? da && db : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Equals compares references only, so a destroyed object does not Equals null in this stub,
    /// unlike Unity, where Equals follows the same destroyed-equals-null rule as ==.
    /// </summary>
    public override bool Equals(object o) => ReferenceEquals(this, o);
    public override int GetHashCode() => id;
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj) { if (!Dead(obj)) Host.QueueDestroy(obj); }
    public static void DontDestroyOnLoad(Object obj)
    {
        GameObject g = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
        if (g) g.transform.root.gameObject.kept = true;
    }
    public static Object[] FindObjectsOfType(Type type)
    {
        var r = new List<Object>();
        foreach (GameObject g in Host.objects.ToArray())
        {
            if (g.destroyed || !g.activeInHierarchy) continue;
            if (type.IsInstanceOfType(g)) r.Add(g);
            foreach (Component c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
        }
        return r.ToArray();
    }

    public static Object Instantiate(Object original) => Cloner.Clone(original, null, Quaternion.identity);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
}

// Copies a GameObject tree with its components' fields; references into the tree point at the copies.
static class Cloner
{
    static readonly HashSet<Type> bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

    internal static Object Clone(Object original, Vector3? pos, Quaternion rot)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
        if (srcRoot == null)
        {
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(original, null);
            copy.id = ++Object.nextId;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>();
        GameObject root = CopyTree(srcRoot, null, map);
        root.name = srcRoot.name + "(Clone)";
        Transform st = srcRoot.transform, rt = root.transform;
        rt.localPosition = pos ?? st.position;
        rt.localRotation = pos.HasValue ? rot : st.rotation;
        foreach (var kv in map)
            if (kv.Key is Component && !(kv.Key is Transform)) { CopyFields(kv.Key, kv.Value, map); (kv.Value as Animation)?.CopyStates(); }
        if (root.activeSelf) Host.Activate(root.transform);
        return map[original];
    }

    static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(src.name);
        g.activeField = src.activeSelf;
        g.tag = src.tag; g.layer = src.layer;
        map[src] = g; map[src.transform] = g.transform;
        Transform t = g.transform, s = src.transform;
        if (parent != null) { t.parentT = parent; parent.children.Add(t); }
        t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
        foreach (Component c in src.comps)
        {
            if (c is Transform || c.destroyed) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            g.Attach(n);
            if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
            map[c] = n;
        }
        foreach (Transform ch in s.children.ToArray()) CopyTree(ch.gameObject, t, map);
        return g;
    }

    static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
    {
        for (Type t = src.GetType(); t != null && !bases.Contains(t); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Every instance field not marked NonSerialized is copied, private ones included,
                // and values other than Unity Objects, arrays and List<T> are shared with the
                // original, unlike Unity, which copies only serialized fields and gives the clone
                // its own copies of serializable class instances.
                if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(dst, Remap(f.GetValue(src), map));
            }
    }

    static object Remap(object v, Dictionary<Object, Object> map)
    {
        Object o = v as Object; Object m;
        if (o != null) return map.TryGetValue(o, out m) ? m : v;
        if (v is Array)
        {
            var a = (Array)((Array)v).Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
            return a;
        }
        if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(v.GetType());
            foreach (object e in (IList)v) l.Add(Remap(e, map));
            return l;
        }
        return v;
    }
}

[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
/// <summary>
/// The menu name is dropped in this stub, unlike Unity, which keeps it in componentMenu.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    public RequireComponent(Type t) => m_Type0 = t;
    public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
    public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
}
