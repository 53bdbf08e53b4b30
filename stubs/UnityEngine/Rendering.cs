// Stand-in for Unity (UnityEngine): Renderer, Material, textures, TextAsset and the legacy Animation.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine;

public class Renderer : Component
{
    public bool enabled = true;
    Material _shared; bool instanced;
    public Material sharedMaterial { get { return _shared; } set { _shared = value; instanced = false; } }
    public Material material
    {
        get
        {
            if (!instanced && _shared != null) { _shared = new Material(_shared) { name = _shared.name + " (Instance)" }; instanced = true; }
            return _shared;
        }
        set { _shared = value; instanced = true; }
    }
    // World AABB of the unit cube mesh centred on the object.
    public Bounds bounds
    {
        get
        {
            // The size comes from the transform alone, with no mesh, unlike Unity, whose renderer
            // bounds follow the mesh it draws.
            Transform t = transform; var b = new Bounds(t.position, Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
            return b;
        }
    }
}

public class MeshRenderer : Renderer { }

public class Material : Object
{
    public Texture mainTexture;
    public Color color = Color.white;
    /// <summary>
    /// The string becomes the material's name in this stub, unlike Unity, where the string
    /// constructor takes shader source text.
    /// </summary>
    public Material(string name) => this.name = name;
    public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

public class Texture2D : Texture
{
    byte[] data = new byte[0];
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    // Keeps the bytes; a PNG header gives the size.
    public bool LoadImage(byte[] bytes)
    {
        data = bytes ?? new byte[0];
        if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
        {
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        }
        // Any non-empty array counts as loaded and no pixels are decoded, unlike Unity, which
        // decodes PNG or JPG data and returns false when it cannot.
        return data.Length > 0;
    }
}

public class TextAsset : Object
{
    byte[] data = new byte[0];
    public TextAsset() { }
    public TextAsset(string text) => data = Encoding.UTF8.GetBytes(text ?? "");
    internal TextAsset(byte[] bytes) => data = bytes;
    public string text => Encoding.UTF8.GetString(data);
    public byte[] bytes => data;
    public override string ToString() => text;
}

public class AnimationClip : Object
{
    public float length = 1f;
    public AnimationClip() { }
    public AnimationClip(string name, float length) { this.name = name; this.length = length; }
}

public class AnimationState
{
    public AnimationClip clip { get; internal set; }
    public string name { get; set; }
    public float time { get; set; }
    public float speed { get; set; } = 1f;
    public bool enabled { get; set; }
    public float length => clip.length;
    public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
}

// Plays clips in time only (no curves).
public class Animation : Behaviour
{
    readonly List<AnimationState> states = new List<AnimationState>();
    public bool playAutomatically = true;
    AnimationClip _clip;
    public AnimationClip clip { get { return _clip; } set { _clip = value; } }
    public void AddClip(AnimationClip c, string name)
    {
        states.RemoveAll(s => s.name == name);
        states.Add(new AnimationState { clip = c, name = name });
        if (_clip == null) _clip = c;
    }
    public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
    public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
    public bool Play() { AnimationState s = states.FirstOrDefault(x => x.clip == _clip); return s != null && Play(s.name); }
    public bool Play(string name)
    {
        AnimationState s = this[name];
        if (s == null) return false;
        foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.time = 0; }
        s.enabled = true;
        return true;
    }
    public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
    public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
    public bool isPlaying => states.Any(s => s.enabled);
    public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
    internal void CopyStates() { for (int i = 0; i < states.Count; i++) states[i] = new AnimationState { clip = states[i].clip, name = states[i].name, speed = states[i].speed }; }
    internal override void OnEnabledByEngine() { if (playAutomatically && !isPlaying && _clip != null) Play(); }

    internal static void StepAll(float dt)
    {
        foreach (GameObject g in Host.objects.ToArray())
            foreach (Component c in g.comps.ToArray())
            {
                var a = c as Animation;
                if (a != null && a.live && !a.destroyed) a.Advance(dt);
            }
    }
    void Advance(float dt)
    {
        foreach (AnimationState s in states.ToArray())
        {
            if (!s.enabled) continue;
            s.time += dt * s.speed;
            // Every playing state stops and rewinds at its length, as in Unity's Once wrap mode,
            // and there is no looping.
            if (s.time >= s.length) { s.enabled = false; s.time = 0; }
        }
    }
}
