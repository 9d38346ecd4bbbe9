/*
 * Panel that grants a hint through GameScene.instance.Tip(true) and then closes. In the
 * non-reorder case, Watch also clears GameScene's b_firstFreeTip flag. isReorder is static, so one
 * value is shared by every copy and outlasts the panel. Awake and Start both keep the first
 * registered instance.
 */
using UnityEngine;
using DG.Tweening;
public class FreeTipTipScene : SceneCtrl
{
    public static FreeTipTipScene instance = null;
    public Transform Tran_Board, Tran_Light;
    public GameObject Btn_Watch;
    /// <summary>
    /// 是重排还是提示
    /// </summary>
    public static bool isReorder;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate() { gameObject.SetActive(false); });
    }
    void Start()
    {
        // Awake has usually set instance already; the null check keeps later copies from replacing
        // the first one.
        if (instance == null)
        {
            instance = this;
        }
    }
    void Awake()
    {
        if (instance == null) instance = this;
    }
    void OnEnable()
    {
        Btn_Watch.SetActive(true);
    }
    void Update()
    {
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }
    public void ADCallBack()
    {
        GameScene.instance.Tip(true);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);
    }
    public void Watch()
    {
        AudioManager.PlaySound(AudioManager.Audio.ClickMid);
        // Both branches request the same hint; only the non-reorder branch clears b_firstFreeTip.
        if (isReorder)
        {
            GameScene.instance.Tip(true);
        }
        else
        {
            GameScene.instance.Tip(true);
            GameScene.instance.b_firstFreeTip = false;
        }
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);
    }
    public void Close()
    {
        // Close is ignored while the watch button is hidden.
        if (!Btn_Watch.activeSelf) return;
        AudioManager.PlaySound(AudioManager.Audio.Click2);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeTipTip);
    }
}
