// Stand-in for Unity (UnityEngine): Application, PlayerPrefs, Resources, WWW (local files only), GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine;


public static class Application
{
    static string dataPath;
    public static string persistentDataPath
    {
        get { string p = dataPath ?? Path.Combine(Path.GetTempPath(), "unity-standin"); Directory.CreateDirectory(p); return p; }
        set { dataPath = value; }
    }
    public static string loadedLevelName = "";
    public static int loadedLevel;
    public static void LoadLevel(string name) => Host.LoadLevel(name);
    public static void LoadLevel(int index) => Host.LoadLevel(index);
}

// Kept as JSON in playerprefs.json under persistentDataPath; values typed by a prefix (i, f, s).
public static class PlayerPrefs
{
    static Dictionary<string, string> values;
    static string loadedFrom;
    static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
    static Dictionary<string, string> V
    {
        get
        {
            string f = FilePath;
            if (values == null || loadedFrom != f)
            {
                loadedFrom = f;
                values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
            }
            return values;
        }
    }
    internal static void Invalidate() => values = null;
    static string Get(string key, char type) { string v; return V.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }
    /// <summary>
    /// Every set writes the file at once; Unity keeps changes in memory until PlayerPrefs.Save or
    /// quit.
    /// </summary>
    static void Put(string key, string v) { V[key] = v; Save(); }
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
    public static void SetInt(string key, int value) => Put(key, "i" + value);
    public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(V));
}

public static class Resources
{
    public static Object Load(string path) => Load(path, typeof(Object));
    public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    public static Object Load(string path, Type type)
    {
        Object a;
        if (Host.assets.TryGetValue(path, out a) && a && type.IsInstanceOfType(a)) return a;
        // Files on disk load only as TextAsset here; Unity's Resources.Load loads any asset type.
        if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
        if (!Directory.Exists(dir)) return null;
        string name = Path.GetFileName(path);
        string file = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
    }
}

// Loads file:// addresses and local paths at once; this machine has no network.
public class WWW : IDisposable
{
    public string url { get; private set; }
    public byte[] bytes { get; private set; }
    public string error { get; private set; }
    /// <summary>
    /// Always done once constructed, unlike Unity's WWW, which loads in the background until isDone
    /// turns true.
    /// </summary>
    public bool isDone => true;
    public string text => Encoding.UTF8.GetString(bytes);
    public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
    public WWW(string url)
    {
        this.url = url; bytes = new byte[0];
        string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url.Contains("://") ? null : url;
        if (path == null) { error = "network unavailable"; return; }
        try { bytes = File.ReadAllBytes(path); }
        catch (Exception e) { error = e.Message; }
    }
    public void Dispose() { }
}

public class GUIStyle
{
    public GUIStyle() { }
}

public class GUIContent
{
    public string text;
    public GUIContent() { }
    public GUIContent(string text) => this.text = text;
    public static GUIContent none => new GUIContent("");
}

public static class GUI
{
    public delegate void WindowFunction(int id);
    public static Matrix4x4 matrix = Matrix4x4.identity;
    static Vector2 offset;
    internal static void BeginCall() { matrix = Matrix4x4.identity; offset = Vector2.zero; }
    static void Text(string s) { if (!string.IsNullOrEmpty(s)) Host.GuiText.Add(s); }
    public static void Label(Rect r, string text) => Text(text);
    public static void Label(Rect r, string text, GUIStyle style) => Text(text);
    public static void Box(Rect r, string text) => Text(text);
    public static void Box(Rect r, string text, GUIStyle style) => Text(text);
    public static void Box(Rect r, GUIContent content) => Text(content == null ? null : content.text);
    public static void Box(Rect r, GUIContent content, GUIStyle style) => Box(r, content);
    public static bool Button(Rect r, string text)
    {
        Text(text);
        Vector3 m = Input.mousePosition;
        var p = new Vector2(m.x - offset.x, Screen.height - m.y - offset.y);
        return Input.GetMouseButtonDown(0) && r.Contains(p);
    }
    public static bool Button(Rect r, string text, GUIStyle style) => Button(r, text);
    public static Rect Window(int id, Rect r, WindowFunction func, string title)
    {
        Text(title);
        Vector2 old = offset;
        offset = new Vector2(old.x + r.x, old.y + r.y);
        try { func(id); } finally { offset = old; }
        return r;
    }
    public static void DragWindow(Rect r) { }
}
