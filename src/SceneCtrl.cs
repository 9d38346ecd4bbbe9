/*
 * Base for popup panels: it fades a CanvasGroup in on open and out on close, deactivating the
 * object once the fade ends. Subclasses override the two methods to add board scaling.
 */
using DG.Tweening;
using UnityEngine;
//场景基类


[RequireComponent(typeof(CanvasGroup))]
public class SceneCtrl : MonoBehaviour,ICanvasRaycastFilter
{

    [HideInInspector]
	public CanvasGroup cg;

    /// <summary>
    /// Gets the CanvasGroup lazily and adds one if it is missing, so CG is never null.
    /// </summary>
    public CanvasGroup CG
    {
        get
        {
            if (cg == null)
                cg = GetComponent<CanvasGroup>();
            if (cg == null)
                cg = gameObject.AddComponent<CanvasGroup>();
            return cg;
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp,Camera eventCamera)
    {
        // Accepts raycasts only at exactly full alpha, so taps pass through while the panel is
        // fading in or out.
        return CG.alpha == 1f;
    }

    public virtual void OpenScene()
    {
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    public virtual void CloseScene()
    {
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
    }
}
