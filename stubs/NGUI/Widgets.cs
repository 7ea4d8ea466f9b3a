// Stand-in for NGUI's widgets and helpers (UIRect, UIWidget, UIBasicSprite, UITexture, UISprite, UILabel, UIPanel,
// UIDrawCall, UIProgressBar/UISlider/UIScrollBar, UIGrid, UIPopupList, UIToggle, UIEventListener, NGUITools):
// the values the game sets and reads, with no drawing.
using System.Collections.Generic;
using UnityEngine;

[BlankInScene]
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mWidth = 100, mHeight = 100;
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMaterial;
    // Draw calls are made only by NGUI's renderer, which the stand-in does not have.
    public UIDrawCall drawCall;

    public Color color { get => mColor; set => mColor = value; }
    public override float alpha { get => mColor.a; set => mColor.a = value; }
    public Pivot pivot { get => mPivot; set => mPivot = value; }
    public int width { get => mWidth; set => mWidth = value; }
    public int height { get => mHeight; set => mHeight = value; }
    public virtual Texture mainTexture { get => mTexture; set => mTexture = value; }
    public virtual Material material { get => mMaterial; set => mMaterial = value; }
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; } = 1;
}

public class UITexture : UIBasicSprite { }

public class UISprite : UIBasicSprite { }

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    public string text { get => mText; set => mText = value ?? ""; }
    public int fontSize { get => mFontSize; set => mFontSize = value; }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1;
    [SerializeField] int mDepth;
    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public int depth { get => mDepth; set => mDepth = value; }
}

public class UIDrawCall : MonoBehaviour
{
    public Material dynamicMaterial { get; private set; }
}

[BlankInScene]
public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1;
    public float value { get => mValue; set => Set(value); }
    public void Set(float value, bool notify = true) { mValue = Mathf.Clamp01(value); }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

[BlankInScene]
public class UIGrid : MonoBehaviour
{
    // Lays the children out on screen in NGUI; nothing to do without drawing.
    public virtual void Reposition() { }
}

[BlankInScene]
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    [SerializeField] string mValue;
    public string value { get => mValue; set => mValue = value; }
}

[BlankInScene]
public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mValue;
    public bool value { get => mValue; set => mValue = value; }
}

// The host delivers presses to it as NGUI's input would.
public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    // A copy of the prefab under parent, keeping the prefab's local position, rotation and scale.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Fits the collider to the widget in NGUI; colliders have no size here.
    public static void UpdateWidgetCollider(GameObject go) { }

    // There are no layers: the first camera, or a blank one.
    public static Camera FindCameraForLayer(int layer)
    {
        var cam = (Camera)Object.FindObjectOfType(typeof(Camera));
        return cam != null ? cam : new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
    }
}
