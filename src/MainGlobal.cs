/*
 * Spawns a touch-effect prefab under touchEffectRoot at the world position of each left-button
 * press. Awake publishes the instance as me, and Start resolves the camera and the effect root
 * before any click is handled.
 */
using UnityEngine;

public class MainGlobal : MonoBehaviour 
{
	public GameObject touchEffectRoot;
    public GameObject touchEffectObj;
    public Camera uiCamera;

    Transform mTrans;
    public static MainGlobal me;

    public float z;

    void Awake()
    {
        me = this;
    }

    void Start()
	{
		mTrans = transform;

		// Layer 5 is Unity's built-in UI layer.
		if (uiCamera == null)
			uiCamera = NGUITools.FindCameraForLayer(5);

        // An object named TouchEffectPanel replaces the inspector value.
        touchEffectRoot = GameObject.Find("TouchEffectPanel") ?? touchEffectRoot;
		
	}

    void Update () 
	{
		if (Input.GetMouseButtonDown (0)) {
			
			Vector3 pos = Input.mousePosition;
			// z is the distance in front of the camera that ScreenToWorldPoint places the point
			// at.
			pos.z = z;

            ShowClickEffect(uiCamera.ScreenToWorldPoint(pos));
        }
	}

    public void ShowClickEffect(Vector3 pos)
    {
        GameObject obj = Instantiate(touchEffectObj);
        // Parent is set before position and scale, so the position is taken in world space and the
        // scale of 1 is relative to the root.
        obj.transform.parent = touchEffectRoot.transform;
        obj.transform.position = pos;
        obj.transform.localScale = Vector3.one;
    }
}
