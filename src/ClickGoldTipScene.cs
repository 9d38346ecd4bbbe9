/*
 * A popup that grants coins. Watch calls ADCallBack with 250, which plays the reward animation,
 * adds the amount to GameManager.Gold and closes the popup after 1.5 seconds. SetDowble swaps in
 * its own amount and prompt text until CloseScene calls Reset, so that offer lasts for one
 * opening. While Btn_Watch is hidden a claim is in progress, and Close returns without doing
 * anything.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class ClickGoldTipScene : SceneCtrl
{
    public static ClickGoldTipScene instance;
    public RewardEffect RE;
    public Transform Tran_Board;
    public Transform Tran_Light;
    /// <summary>
    /// Zero means there is no override. Any other value replaces the amount passed to ADCallBack.
    /// </summary>
    public int doubleCoin;
    public GameObject Btn_Watch;
    public GameObject doubleText;
    public GameObject normalText;
    public UnityEngine.UI.Text coinText;

    private bool isdaily;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0f;
        gameObject.SetActive(true);
        CG.DOFade(1f, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetEase(Ease.OutBack).SetUpdate(true);
        // The label is set on every open to match the 250 that Watch grants.
        coinText.text = "250";
    }
    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetUpdate(true);
        CG.DOFade(0f, 0.2f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        // Reset runs at once, while the fade-out is still playing, so the texts switch back during
        // the close.
        Reset();

    }

    void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // This shows the button again after a claim hid it, which lets Close work again.
        Btn_Watch.SetActive(true);
    }

    private void Update()
    {
        // This uses scaled Time.deltaTime, unlike the unscaled tweens, so the light turns 45
        // degrees per second of game time.
        Tran_Light.Rotate(new Vector3(0, 0, 45f) * Time.deltaTime);

    }

    #region 看广告
    public void ADCallBack(int _gold)
    {
        StartCoroutine(IE_GetReward(_gold));
    }

    IEnumerator IE_GetReward(int _gold)
    {
        AudioManager.PlaySound(5, false);
        Btn_Watch.SetActive(false);
        if (doubleCoin != 0)
        {
            _gold = doubleCoin;
        }

        // The animation starts before the gold is added, so RewardEffect captures the old total as
        // the number it counts up from.
        RE.ShowAnim(_gold);
        GameManager.Gold += _gold;
        yield return new WaitForSeconds(1.5f);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ClickGoldTip);
    }

    #endregion
    #region  点击关闭 

    /// <summary>
    /// 看视频
    /// </summary>
    public void Watch()
    {
        AudioManager.PlaySound(0, false);

        string adName = "Game_Watch";
        ADCallBack(250);



    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        if (!Btn_Watch.activeSelf) //在领取状态时候不允许关闭
        {
            return;
        }
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ClickGoldTip);
    }
    /// <summary>
    /// 设置双倍奖励
    /// </summary>
    public void SetDowble(int gold,bool _isdaily)
    {
        isdaily=_isdaily;
        doubleCoin = gold;
        normalText.SetActive(false);
        // For example, SetDowble(500, ...) shows "Watch a video to get more 500 coins " and makes
        // the next claim grant 500.
        doubleText.GetComponent<Text>().text= "Watch a video to get more "+ doubleCoin+" coins ";
        doubleText.SetActive(true);

    }

    void Reset()
    {
        doubleCoin = 0;
        normalText.SetActive(true);
        doubleText.SetActive(false);
    }
    #endregion









}
