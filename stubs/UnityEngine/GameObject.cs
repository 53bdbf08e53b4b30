// Stand-in for Unity (UnityEngine): GameObject (components, activation, lookups, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal bool activeField = true, kept;
    readonly Transform _transform;
    public string tag = "Untagged";
    public int layer;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        _transform = new Transform();
        Attach(_transform);
        Host.objects.Add(this);
    }

    internal void Attach(Component c)
    {
        c.go = this; comps.Add(c);
        if (c is MonoBehaviour) Host.behaviours.Add((MonoBehaviour)c);
    }

    public Transform transform => _transform;
    public bool activeSelf => activeField;
    public bool activeInHierarchy
    {
        get { for (Transform t = _transform; t != null; t = t.parentT) if (!t.gameObject.activeField) return false; return !destroyed; }
    }
    public void SetActive(bool value)
    {
        if (value == activeField) return;
        Host.ChangeActivation(_transform, () => activeField = value);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return _transform;
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                if (req != null && GetComponent(req) == null) AddComponent(req == typeof(Renderer) ? typeof(MeshRenderer) : req == typeof(Collider) ? typeof(BoxCollider) : req);
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        if (activeInHierarchy) Host.Wake(c);
        return c;
    }

    public Component GetComponent(Type type) { foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component[] GetComponents(Type type) => comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
    public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
    public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
    {
        var r = new List<Component>(); Collect(_transform, type, includeInactive, r, true); return r.ToArray();
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
    public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    static void Collect(Transform t, Type type, bool inactive, List<Component> r, bool self)
    {
        if (!self && !inactive && !t.gameObject.activeField) return;
        foreach (Component c in t.gameObject.comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
        foreach (Transform ch in t.children.ToArray()) Collect(ch, type, inactive, r, false);
    }

    public void SendMessage(string methodName) => SendMessage(methodName, null);
    public void SendMessage(string methodName, object value)
    {
        bool any = false;
        foreach (Component c in comps.ToArray())
        {
            if (!(c is MonoBehaviour) || c.destroyed) continue;
            MethodInfo m = Host.FindMethod(c.GetType(), methodName);
            if (m == null) continue;
            any = true;
            int n = m.GetParameters().Length;
            Host.Invoke(c, m, n == 0 ? null : new[] { value });
        }
        if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Collider collider => GetComponent<Collider>();
    public Renderer renderer => GetComponent<Renderer>();
    public Animation animation => GetComponent<Animation>();
    public Camera camera => GetComponent<Camera>();
    public GameObject gameObject => this;
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get { return go.name; } set { go.name = value; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component[] GetComponents(Type type) => go.GetComponents(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
    public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public void SendMessage(string methodName) => go.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    public Rigidbody rigidbody => go.rigidbody;
    public Collider collider => go.collider;
    public Renderer renderer => go.renderer;
    public Animation animation => go.animation;
    public Camera camera => go.camera;
}

public class Behaviour : Component
{
    internal bool enabledField = true, awoken, live, started;
    public bool enabled
    {
        get { return enabledField; }
        set
        {
            if (value == enabledField) return;
            enabledField = value;
            if (destroyed || !awoken || !go.activeInHierarchy) return;
            if (value) Host.Enable(this); else Host.Disable(this);
        }
    }
    internal virtual void OnEnabledByEngine() { }
}
