// Stand-in for 2D Toolkit (tk2d): sprite collections, sprites, sliced sprites, text meshes, buttons.
using UnityEngine;

// A sprite collection: only the sprite names (the art is a blank placeholder).
public class tk2dSpriteCollectionData : Object
{
    public string[] spriteNames = new string[0];
}

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = Color.white;
    public int spriteId;
    public Vector3 scale = new Vector3(1f, 1f, 1f);

    // Index of the name in the collection, -1 if absent.
    public int GetSpriteIdByName(string name)
    {
        return Collection == null ? -1 : System.Array.IndexOf(Collection.spriteNames, name);
    }
}

public class tk2dSlicedSprite : tk2dSprite { }

// text/color/scale are pending; Commit makes them the rendered (shown) values.
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = new Vector3(1f, 1f, 1f);
    public string renderedText = "";
    public Color renderedColor = Color.white;
    public Vector3 renderedScale = new Vector3(1f, 1f, 1f);

    public void Commit()
    {
        renderedText = text;
        renderedColor = color;
        renderedScale = scale;
    }
}

// Fires ButtonPressedEvent when a press on its collider is released on it.
public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonPressedEvent;
    bool pressed;

    void Awake()
    {
        if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>();
    }

    void Update()
    {
        bool down, up, cancel = false;
        Vector3 pos;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            pos = t.position;
            down = t.phase == TouchPhase.Began;
            up = t.phase == TouchPhase.Ended;
            cancel = t.phase == TouchPhase.Canceled;
        }
        else
        {
            pos = Input.mousePosition;
            down = Input.GetMouseButtonDown(0);
            up = Input.GetMouseButtonUp(0);
        }
        if (cancel) pressed = false;
        if (!down && !(up && pressed)) return;
        bool hits = Hits(pos);
        if (down) pressed = hits;
        if (up && pressed)
        {
            pressed = false;
            if (hits && ButtonPressedEvent != null) ButtonPressedEvent(this);
        }
    }

    bool Hits(Vector3 screenPos)
    {
        Camera cam = null;
        for (Transform node = transform; node != null && cam == null; node = node.parent)
            cam = node.GetComponent<Camera>();
        if (cam == null) cam = Camera.main;
        Collider col = GetComponent<Collider>();
        RaycastHit hit;
        return cam != null && col != null && col.Raycast(cam.ScreenPointToRay(screenPos), out hit, 1e8f);
    }
}
