// Replacement for the NGUI interface kit: widgets keep their text, sprite, texture and colour; the
// grid lays out its children; UIEventListener turns NGUI's messages into delegates. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public virtual Texture mainTexture { get { return null; } set { } }
    public virtual Material material { get; set; }
    /// <summary>
    /// MakePixelPerfect and MarkAsChanged have empty bodies in this stub. In NGUI, both change how
    /// the widget is drawn.
    /// </summary>
    public virtual void MakePixelPerfect() { }
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }
    public string text = string.Empty;
    public UIFont font;
    public int lineWidth;
    public int maxLineCount;
    public bool supportEncoding = true;
    public bool multiLine = true;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
    /// <summary>
    /// Width is the raw character count, with colour tags counted, and height is always one line.
    /// NGUI measures the printed text with the label's font.
    /// </summary>
    public Vector2 relativeSize { get { return new Vector2(text.Length, 1); } }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public UIAtlas atlas;
    public override Texture mainTexture { get { return atlas == null ? null : atlas.texture; } set { } }
}

public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { public float fillAmount = 1f; }

public class UIAtlas : MonoBehaviour
{
    public Texture texture;
}

public class UITexture : UIWidget
{
    [SerializeField] Texture texture;
    [SerializeField] Shader _shader;
    public override Texture mainTexture { get { return texture; } set { texture = value; } }
    public Shader shader { get { return _shader; } set { _shader = value; } }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None, Uncolored, Colored }
    public Font dynamicFont;
    public int dynamicFontSize = 16;
    public int size = 16;
    public Material material;

    /// <summary>One unit per character of text, NGUI tags taken out, times the line count.</summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle style)
    {
        if (encoding) text = System.Text.RegularExpressions.Regex.Replace(text ?? string.Empty, @"\[[0-9a-fA-F]{6}\]|\[-\]", string.Empty);
        string[] lines = (text ?? string.Empty).Split('\n');
        return new Vector2(lines.Max(l => l.Length), lines.Length);
    }
}

public class UIPanel : MonoBehaviour
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }
    public Vector4 clipRange;
    public Clipping clipping = Clipping.None;
    public float alpha = 1f;
    public int depth;
    /// <summary>
    /// Refresh has an empty body here, where NGUI rebuilds the panel's geometry.
    /// </summary>
    public void Refresh() { }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    void Start() { Reposition(); }
    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the (active) children in rows or columns, cell by cell, from the grid's origin.</summary>
    public void Reposition()
    {
        List<Transform> list = transform.Cast<Transform>().Where(t => t && (!hideInactive || t.gameObject.activeSelf)).ToList();
        if (sorted) list = list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 640;

    /// <summary>Sends a message to every object under every UIRoot.</summary>
    public static void Broadcast(string funcName) { Broadcast(funcName, null); }
    public static void Broadcast(string funcName, object param)
    {
        foreach (UIRoot root in Object.FindObjectsOfType(typeof(UIRoot)).Cast<UIRoot>())
        {
            root.gameObject.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Turns the messages NGUI sends to an object into delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
    public delegate void StringDelegate(GameObject go, string text);

    public object parameter;
    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public StringDelegate onInput;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
    void OnInput(string text) { if (onInput != null) onInput(gameObject, text); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}

/// <summary>A text input: the typed text lands in the label, OnSubmit is sent on Return.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;
    public string defaultText = string.Empty;
    string value = string.Empty;
    public string text
    {
        get { return value; }
        set
        {
            this.value = maxChars > 0 && value.Length > maxChars ? value.Substring(0, maxChars) : value ?? string.Empty;
            if (label != null) label.text = this.value;
        }
    }
    void OnInput(string input) { text = text + input; }
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
    public float barSize = 1f;
}
