/*
 * Shows an ad icon that pulses between 0.9 and 1.1 scale, 0.7 s each way, without end. An added
 * CanvasGroup keeps it invisible and unclickable at first. waitIcon polls every 0.5 s until ads
 * are open, the hutui module state is on and an icon is ready, then sets the sprite, reports the
 * show and reveals the icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;
using BelviNia.TJAndroid.TJMiniAd;


public class TJADICON : MonoBehaviour
{
	public Image icon;
	private CanvasGroup CG;
	void Start ()
	{
		CG = gameObject.AddComponent<CanvasGroup>();
		CG.alpha = 0;
		CG.blocksRaycasts = false;
		transform.localScale = Vector3.one * 0.9f;
		DOTween.Sequence().Append(transform.DOScale(Vector3.one*1.1f,0.7f)).Append(
			transform.DOScale(Vector3.one*0.9f,0.7f)).SetLoops(-1);

		StartCoroutine(waitIcon());
	}

	IEnumerator waitIcon(){
		while (true) {
			if(TJCfg.adOpen && TJCfg.GetModuleState(TJCfg.ModuleType.hutui) && TJMain.Instance.isIconReady()){
				TJDataItem iconData = TJMain.Instance.GetIconData();
				Debug.Log("IconData = " + iconData);
				icon.sprite = iconData.iconSprite;
				TJMain.Instance.ShowIconEvent();
				CG.blocksRaycasts = true;
				CG.alpha = 1f;
				Debug.Log("icon show");
				break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Close(){
		Destroy(gameObject);
	}

	public void OnClick(){
		TJMain.Instance.OpenIconUrl(null);
	}
}
