/*
 * Scales the object by ScreenHelper.size at Start. specialRight also shifts it right by 1 -
 * size.x, specialLeft mirrors it horizontally, and both move it down 0.3 when isIphoneX is set.
 */
using UnityEngine;

public class SizeFitter : MonoBehaviour
{
	public bool specialRight;
	public bool specialLeft;

	void Start ()
	{
		gameObject.transform.localScale = ScreenHelper.size;
		if(specialRight){
			var g = GetComponent<RectTransform>();
			g.anchoredPosition3D += new Vector3(1,0,0) * (1 - ScreenHelper.size.x);
			if(ScreenHelper.isIphoneX){
				g.anchoredPosition3D += new Vector3(0,-0.3f,0);
			}
		}
		if(specialLeft){
			gameObject.transform.localScale = new Vector3(-1,1,1) * ScreenHelper.floatSize;
			var g = GetComponent<RectTransform>();
			if(ScreenHelper.isIphoneX){
				g.anchoredPosition3D += new Vector3(0,-0.3f,0);
			}
		}
	}

	void Update ()
	{

	}
}
