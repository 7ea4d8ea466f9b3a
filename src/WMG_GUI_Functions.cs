/*
 * Wraps NGUI widget, label, texture and control calls behind methods that take a GameObject, so
 * chart code can size, colour, place and toggle elements without touching NGUI types itself. Most
 * methods fetch a single component from the object and read or write one property. The sprite-size
 * methods treat a width or height of 2 as empty: setters hide an element below 2, and the width
 * and height getters report exactly 2 as 0. The file also holds a property attribute, thin
 * wrappers over System.Type reflection calls, and a helper that turns a texture into a centred
 * Sprite.
 */
using UnityEngine;

public class WMG_GUI_Functions : MonoBehaviour {
    
    // ****************************************************************
    // daikon and eb gui functions

    // area shading and bar and nGUI sprites: -------------------------------------------------------
    public enum WMGpivotTypes { Bottom, BottomLeft, BottomRight, Center, Left, Right, Top, TopLeft, TopRight };
    public void SetActive(GameObject obj, bool state) {
        obj.SetActive(state);
    }
    public bool activeInHierarchy(GameObject obj) {
        return obj.activeInHierarchy;
    }
    public void SetActiveAnchoredSprite(GameObject obj, bool state) {
        SetActive(obj, state);
    }
    
    //default nGUI functions
    public Texture2D getTexture(GameObject obj) {
            return (Texture2D)obj.GetComponent<UITexture>().mainTexture;
    }
    public void setTexture(GameObject obj, Sprite sprite) {
            obj.GetComponent<UITexture>().mainTexture = sprite.texture;
    }
    public void changeSpriteFill(GameObject obj, float fill) {
            obj.GetComponent<UIBasicSprite>().fillAmount = fill;
    }
    public void changeRadialSpriteRotation(GameObject obj, Vector3 newRot) {
            // Adds 180 to z, so a requested (0, 0, 45) is applied as (0, 0, 225).
            newRot += new Vector3(0, 0, 180);//rotated to account for an offset of 180 degrees
            obj.transform.localEulerAngles = newRot;
    }
    public void changeSpriteColor(GameObject obj, Color aColor) {
            obj.GetComponent<UIWidget>().color = aColor;
    }
    public void changeSpriteWidth(GameObject obj, int aWidth) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        if (sp==null){return;}
        sp.width = aWidth;
        // Keeps any collider sized to the widget's new dimensions.
        NGUITools.UpdateWidgetCollider(obj);
    }
    public void changeSpriteHeight(GameObject obj, int aHeight) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        if (sp == null) { return; }
        sp.height = aHeight;
        NGUITools.UpdateWidgetCollider(obj);
    }
    public void setTextureMaterial(GameObject obj, Material aMat) {
            // Assigns a new Material built from aMat, so later changes to this texture's material
            // leave the passed asset alone.
            obj.GetComponent<UITexture>().material = new Material(aMat);
    }
    public Material getTextureMaterial(GameObject obj) {
        // The draw call is null until NGUI has batched the widget, so callers must handle a null
        // material.
        UIDrawCall dc = obj.GetComponent<UIWidget>().drawCall;
        if (dc == null) { return null; }
        return dc.dynamicMaterial;
    }
    public void changeSpriteSize(GameObject obj, int aWidth, int aHeight) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        if (sp == null) { return; }
        sp.width = aWidth; sp.height = aHeight;
        NGUITools.UpdateWidgetCollider(obj);
    }
    public Vector2 getSpriteSize(GameObject obj) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        Vector2 size = new Vector2(sp.width, sp.height); return size;
    }
    public void changeAreaShadingWidthHeight(GameObject obj, int aWidth, int aHeight) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        if (sp == null) { return; }
        sp.width = aWidth; sp.height = aHeight;
        // Rather than deactivating the object, this hides the renderer of the draw call the widget
        // is batched into; with no draw call yet, only the size is stored.
        if (sp.drawCall != null) {
            // Under 2 pixels in either direction counts as empty, e.g. width 1 and height 50 hides
            // the renderer.
            if (aWidth < 2 || aHeight < 2) {
                sp.drawCall.GetComponent<Renderer>().enabled = false;
            }else{sp.drawCall.GetComponent<Renderer>().enabled = true;}
        }


    }
    public void changeBarWidthHeight(GameObject obj, int aWidth, int aHeight) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        if (sp == null) { return; }
        sp.width = aWidth; sp.height = aHeight;
        NGUITools.UpdateWidgetCollider(obj);
        // Same threshold as area shading, but the bar's GameObject itself is deactivated, e.g. 1 x
        // 40 hides it and 3 x 40 shows it.
        if (aWidth < 2 || aHeight < 2) {
            SetActive(obj,false);
        }else{SetActive(obj,true);}
    }
    public float getSpriteWidth(GameObject obj) {
        UIWidget sp = obj.GetComponent<UIWidget>(); 
        // Exactly 2 is read back as 0, so a width of 2 returns 0 and 3 returns 3.
        if (sp.width==2){return 0;}
        return sp.width;
    }
    public float getSpriteHeight(GameObject obj) {
        UIWidget sp = obj.GetComponent<UIWidget>(); 
        if (sp.height==2){return 0;}
        return sp.height;
    }

    //label functions:
    public void changeLabelText(GameObject obj, string aText) {
        obj.GetComponent<UILabel>().text = aText;
    }
    public void changeLabelFontSize(GameObject obj, int newFontSize) {
        obj.GetComponent<UILabel>().fontSize = newFontSize;
    }
    public float getSpritePositionX(GameObject obj) {
        return obj.transform.localPosition.x;
    }
    public float getSpritePositionY(GameObject obj) {
        return obj.transform.localPosition.y;
    }
    /// <summary>
    /// These four always return 0.
    /// </summary>
    public float getSpriteOffsetX(GameObject obj) {return 0.0f;}//not supported, only pivot is used
    public float getSpriteFactorX(GameObject obj) {return 0.0f;}//not supported
    public float getSpriteOffsetY(GameObject obj) {return 0.0f;}//not supported
    public float getSpriteFactorY(GameObject obj) {return 0.0f;}//not supported

    /// <summary>
    /// Unlike the methods above, this needs a UISprite; a label or plain widget leaves wid null and
    /// the pivot read throws.
    /// </summary>
    public float getSpriteFactorY2(GameObject obj){//vertical pivot offset factor of a sprite
        float val = 0.0f;
        UISprite wid = obj.GetComponent<UISprite>();
        //nGUI stuff:
        //this only works for a sprite, not a label
        if (wid.pivot==UIWidget.Pivot.Bottom){ 
            // Bottom pivots give 1, middle row 0.5 and top row 0, so Left yields 0.5.
            val = 1;
        }else if (wid.pivot == UIWidget.Pivot.BottomLeft){
            val = 1;
        }else if (wid.pivot == UIWidget.Pivot.BottomRight){
            val = 1; 
        }else if (wid.pivot == UIWidget.Pivot.Center){
            val = 0.5f;
        }else if (wid.pivot == UIWidget.Pivot.Left){
            val = 0.5f;
        }else if (wid.pivot == UIWidget.Pivot.Right){ 
            val = 0.5f;
        }else if (wid.pivot == UIWidget.Pivot.Top){
            val = 0;
        }else if (wid.pivot == UIWidget.Pivot.TopLeft){
            val = 0;
        }else if (wid.pivot == UIWidget.Pivot.TopRight){         
            val = 0;
        }
        return val;
    }

    //get and change sprite positions:
    public Vector3 getPositionRelativeTransform(GameObject obj, GameObject relative) {
        // Takes the world point of obj's origin and expresses it in relative's local space.
        return relative.transform.InverseTransformPoint(obj.transform.TransformPoint(Vector3.zero));
    }
    public void changePositionByRelativeTransform(GameObject obj, GameObject relative, Vector2 delta) {
        // Delta is added in relative's local units before converting back to world, so with
        // relative scaled by 2 a delta of (1, 0) moves obj 2 world units.
        obj.transform.position = relative.transform.TransformPoint(getPositionRelativeTransform(obj, relative) + new Vector3(delta.x, delta.y, 0));
    }
    public void changeSpritePositionTo(GameObject obj, Vector3 newPos) {
        obj.transform.localPosition = new Vector3(newPos.x, newPos.y, newPos.z);
    }
    public void changeSpritePositionToX(GameObject obj, float newPos) {
        Vector3 oldPos = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(newPos, oldPos.y, oldPos.z);
    }
    public void changeSpritePositionToY(GameObject obj, float newPos) {
        Vector3 oldPos = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(oldPos.x, newPos, oldPos.z);
    }
    public Vector2 getChangeSpritePositionTo(GameObject obj, Vector2 newPos) {
        // Returns newPos as a new vector; obj is not read.
        return new Vector2(newPos.x, newPos.y);
    }
    public void changeSpritePositionRelativeToObjBy(GameObject obj, GameObject relObj, Vector3 changeAmt) {
        Vector3 relObjPosition = relObj.transform.localPosition;
        // Adds relObj's local position to the offset, so the result lines up with relObj only when
        // both share a parent.
        obj.transform.localPosition = new Vector3(relObjPosition.x + changeAmt.x, relObjPosition.y + changeAmt.y, relObjPosition.z + changeAmt.z);
    }
    public void changeSpritePositionRelativeToObjByX(GameObject obj, GameObject relObj, float changeAmt) {
        Vector3 relObjPosition = relObj.transform.localPosition;
        Vector3 objPosition = obj.transform.localPosition;
        // Only x follows relObj; obj keeps its own y and z.
        obj.transform.localPosition = new Vector3(relObjPosition.x + changeAmt, objPosition.y, objPosition.z);
    }
    public void changeSpritePositionRelativeToObjByY(GameObject obj, GameObject relObj, float changeAmt) {
        Vector3 relObjPosition = relObj.transform.localPosition;
        Vector3 objPosition = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(objPosition.x, relObjPosition.y + changeAmt, objPosition.z);
    }
    public void changeSpritePivot(GameObject obj, WMGpivotTypes theType) {
        UIWidget sp = obj.GetComponent<UIWidget>();
        // Without a UIWidget the call does nothing.
        if (sp == null) { return; }
        
        if (theType==WMGpivotTypes.Bottom){sp.pivot=UIWidget.Pivot.Bottom;
        }else if (theType == WMGpivotTypes.BottomLeft){sp.pivot=UIWidget.Pivot.BottomLeft;
        }else if (theType == WMGpivotTypes.BottomRight){sp.pivot=UIWidget.Pivot.BottomRight;
        }else if (theType == WMGpivotTypes.Center){sp.pivot=UIWidget.Pivot.Center;
        }else if (theType == WMGpivotTypes.Left){sp.pivot=UIWidget.Pivot.Left;
        }else if (theType == WMGpivotTypes.Right){sp.pivot=UIWidget.Pivot.Right;
        }else if (theType == WMGpivotTypes.Top){sp.pivot=UIWidget.Pivot.Top;
        }else if (theType == WMGpivotTypes.TopLeft){sp.pivot=UIWidget.Pivot.TopLeft;
        }else if (theType == WMGpivotTypes.TopRight){sp.pivot=UIWidget.Pivot.TopRight;}
    }
    //child to parent anchor
    public void changeSpriteParent(GameObject child, GameObject parent) {
        // Assigning parent keeps the world position, so the next two lines snap the child to the
        // parent's origin at unit scale.
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
    }
    public void bringSpriteToFront(GameObject obj) {
    }
    public void sendSpriteToBack(GameObject obj) {
    }
    public string getDropdownSelection(GameObject obj) {
        // value holds the selected item's text, not an index.
        return obj.GetComponent<UIPopupList>().value;
    }
    public void setDropdownSelection(GameObject obj, string newval) {
        obj.GetComponent<UIPopupList>().value = newval;
    }
    public void addDropdownItem(GameObject obj, string item) {
        obj.GetComponent<UIPopupList>().items.Add(item);
    }
    public void deleteDropdownItem(GameObject obj) {
        UIPopupList theDrop = obj.GetComponent<UIPopupList>();
        // Removes the last item; with an empty list the index is -1 and RemoveAt throws.
        theDrop.items.RemoveAt(theDrop.items.Count - 1);
    }
    public void setDropdownIndex(GameObject obj, int index) {
        UIPopupList theDrop = obj.GetComponent<UIPopupList>();
        // Selects by looking up the item text, so an index outside the list throws.
        theDrop.value = theDrop.items[index];
    }
    public void setButtonColor(Color aColor, GameObject obj) {
        // Sets the colour of the UILabel on obj.
        obj.GetComponent<UILabel>().color = aColor;
    }
    public bool getToggle(GameObject obj) {return obj.GetComponent<UIToggle>().value;}
    public void setToggle(GameObject obj, bool state) { obj.GetComponent<UIToggle>().value = state; }
    public float getSliderVal(GameObject obj) { return obj.GetComponent<UISlider>().value; }
    public void setSliderVal(GameObject obj, float val) { obj.GetComponent<UISlider>().value = val; }
    public void showControl(GameObject obj) {SetActive(obj, true);}
    public void hideControl(GameObject obj) {SetActive(obj, false);}
    /// <summary>
    /// Reports activeInHierarchy, so a control shown with showControl still reads false while any
    /// parent is inactive.
    /// </summary>
    public bool getControlVisibility(GameObject obj){ return activeInHierarchy(obj);}
    public void unfocusControl(GameObject obj) {
    }

    /// <summary>
    /// Always false here.
    /// </summary>
    public bool isDaikon() {return false;}
}

/// <summary>
/// Property attribute carrying an optional enumName; the parameterless constructor leaves it null.
/// </summary>
public class WMG_EnumFlagAttribute : PropertyAttribute {
    public string enumName;
    public WMG_EnumFlagAttribute() {
    }
    public WMG_EnumFlagAttribute(string name){
        this.enumName = name;
    }
}

/// <summary>
/// Forwards each call straight to the matching System.Type or Delegate member, so callers reach
/// reflection through one class.
/// </summary>
public static class WMG_Reflection {
    public static bool IsValueType(System.Type type) {return type.IsValueType;}
    //these functions just have to exist in daikon and ebis versions of this class:
    public static System.Reflection.PropertyInfo GetProperty(System.Type type, string name) {return type.GetProperty(name);}
    public static System.Reflection.MethodInfo GetMethod(System.Type type, string name) {return type.GetMethod(name);}
    public static bool IsEnum(System.Type type) {return type.IsEnum;}
    public static System.Reflection.FieldInfo GetField(System.Type type, string name) {return type.GetField(name);}
    /// <summary>
    /// Binds method to target as a delegate of the given type; it throws if the signatures don't
    /// match.
    /// </summary>
    public static System.Delegate CreateDelegate(System.Type type, object target, System.Reflection.MethodInfo method) { return System.Delegate.CreateDelegate(type, target, method); }
    public static bool IsAssignableFrom(System.Type first, System.Type second) {return first.IsAssignableFrom(second); }
}

public static class WMG_Util {
    /// <summary>
    /// Copies the texture by PNG encoding and decoding, so the source must be readable; the copy
    /// uses bilinear filtering and no mipmaps.
    /// </summary>
    public static Sprite createSprite(Texture2D tex) {
        Texture2D newtex = new Texture2D(tex.width, tex.height, TextureFormat.RGBA32, false);
        newtex.filterMode = FilterMode.Bilinear;
        newtex.LoadImage(tex.EncodeToPNG());
        // Covers the whole texture, pivots at its centre and uses 100 pixels per world unit.
        return Sprite.Create(newtex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
    }
}
