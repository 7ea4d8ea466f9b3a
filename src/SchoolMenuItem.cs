/*
 * Sets the enabled look and focus state of a menu button whose text object is its first child,
 * with a second text object nested under that one. Both public setters run CheckObjectIsNull
 * first, so either can be called first and any missing references or AnimationSolver components
 * are filled in from the hierarchy.
 */
using UnityEngine;

public class SchoolMenuItem : MonoBehaviour
{
    bool m_bEnable;
    bool m_bFocus;
    public GameObject menuBtnText;
    public GameObject menuBtnText1;

    void Awake()
    {
    }

    /// <summary>
    /// Assigns only references that are still empty and adds AnimationSolver only where it is
    /// missing, so calls after the first change nothing.
    /// </summary>
    void CheckObjectIsNull()
    {
        if (menuBtnText == null)
        {
            menuBtnText = transform.GetChild(0).gameObject;
        }
        if (menuBtnText1 == null)
        {
            // Relies on menuBtnText having been resolved just above.
            menuBtnText1 = menuBtnText.transform.GetChild(0).gameObject;
        }
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
        if (menuBtnText.GetComponent<AnimationSolver>() == null)
        {
            menuBtnText.AddComponent<AnimationSolver>();
        }
        if (menuBtnText1.GetComponent<AnimationSolver>() == null)
        {
            menuBtnText1.AddComponent<AnimationSolver>();
        }
    }
    public void SetEnable(bool bEnable)
    {
        CheckObjectIsNull();
        m_bEnable = bEnable;
        if (m_bEnable)
        {
            menuBtnText1.GetComponent<UITexture>().alpha = 0f;
            menuBtnText.transform.localScale = menuBtnText.transform.localScale = Vector3.one;
            menuBtnText.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
            transform.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            menuBtnText1.GetComponent<UITexture>().alpha = 0f;
            // A disabled button is drawn at 95% scale in grey, and its collider is switched off so
            // it can no longer be hit.
            menuBtnText.transform.localScale = menuBtnText.transform.localScale = Vector3.one * 0.95f;
            menuBtnText.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);
            transform.GetComponent<BoxCollider>().enabled = false;
        }
    }
    public void SetFocus(bool bFocus)
    {
        CheckObjectIsNull();
        m_bFocus = bFocus;
        if (m_bFocus)
        {
            menuBtnText.GetComponent<AnimationSolver>().SetFocus();
        }
        else
        {
            menuBtnText.GetComponent<AnimationSolver>().LooseFocus();
        }
    }
}
