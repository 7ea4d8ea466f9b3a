/*
 * Scales a settings item to full size when selected and to 95% when deselected, and toggles its
 * fade overlay and arrow colliders for highlighting. Init picks the starting state from the number
 * in the object name.
 */
using UnityEngine;

public class IndivSetItemAction : MonoBehaviour 
{
	public bool b_setInitSelectStatus =false;
	public int div=3;
	public bool ishighLight=true;
	
	void Start () 
	{
		Init();
		// The flag forces selection even when Init deselected the item.
		if(b_setInitSelectStatus)
		{
			Selected();
		}
	}
	
	public void Init()
	{
		// The name's characters from index 9 are parsed: with div 3, numbers 1, 4 or 7 start
		// selected; a non-numeric suffix throws.
		if(int.Parse(transform.name.Substring(9))%div==1)
		{
			Selected();
		}
		else 
		{
			DeSelected();
		}
	}
	
	public void Selected()
	{
		TweenScale.Begin( gameObject, 0.16666667f, new Vector3(1, 1, 1) );
		
	}
	
	public void DeSelected()
	{
		TweenScale.Begin( gameObject, 0.16666667f, new Vector3(0.95f, 0.95f, 0.95f) );
		
	}
	
	public void HighLight(bool state)
	{
		if(state)
		{
			transform.Find("fade").GetComponent<UITexture>().enabled = false;
			transform.Find("ParamArrowL_1").GetComponent<BoxCollider>().enabled = true;
			transform.Find("ParamArrowR_1").GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			transform.Find("fade").GetComponent<UITexture>().enabled = true;
			transform.Find("ParamArrowL_1").GetComponent<BoxCollider>().enabled = false;
			transform.Find("ParamArrowR_1").GetComponent<BoxCollider>().enabled = false;
		}
		ishighLight = state;
	}
}
