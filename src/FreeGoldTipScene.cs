/*
 * Offers free gold for watching a rewarded ad. Watch asks TJAds to show one, with callbacks for
 * reward granted and for no ad available. On reward, ADCallBack starts a coroutine that hides the
 * watch button, adds the gold with an animation and closes the panel 1.5 seconds later. SetDowble
 * switches the panel to a doubled amount held in doubleCoin, which replaces the default 59 until
 * CloseScene calls Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FreeGoldTipScene : SceneCtrl
{
    public static FreeGoldTipScene instance;
    public RewardEffect RE;
    public Transform Tran_Board, Tran_Light;
    public GameObject Btn_Watch;
    public GameObject doubleText, normalText;
    public Text coinText;
    /// <summary>
    /// 0 means no override; any nonzero value replaces the default 59 as the payout.
    /// </summary>
    public int doubleCoin = 0;
    public GameObject[] needvivoHide;//vivo渠道需隐藏，此属性用于隐藏o渠道不允许按金币引导代言看视频或者分享的情况,
    public GameObject[] needvivoShow;//需显示，及时需要隐藏的时候隐藏
    /// <summary>
    /// 是否是签到奖励的双倍
    /// </summary>
    bool isdaily = false;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // Default payout text; SetDowble overwrites it with doubleCoin.
        coinText.text = "59";
        // For this channel value the needvivoHide objects are hidden and the needvivoShow objects
        // shown.
        if (TJApp.channel == "vivo")
        {
            for (int i = 0; i < needvivoHide.Length; i++)
            {
                needvivoHide[i].SetActive(false);
            }
            for (int j = 0; j < needvivoShow.Length; j++)
            {
                needvivoShow[j].SetActive(true);
            }
        }
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate() { gameObject.SetActive(false); });
        // Reset runs at once rather than after the fade, so doubleCoin and the texts return to
        // normal mode while the panel is still fading out.
        Reset();
    }
    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        Btn_Watch.SetActive(true);
    }
    void Update()
    {
        // Turns the light 45 degrees per second on scaled time, so it stops while timeScale is 0.
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }
    public void ADCallBack(int _gold)
    {
        StartCoroutine(IE_GetReward(_gold));
    }
    IEnumerator IE_GetReward(int _gold)
    {
        AudioManager.PlaySound(AudioManager.Audio.Save);
        Btn_Watch.SetActive(false);
        // A nonzero doubleCoin wins over the amount passed in.
        if (doubleCoin != 0) _gold = doubleCoin;
        RE.ShowAnim(_gold);
        GameManager.Gold += _gold;
        // Gives the reward animation time to play; Btn_Watch stays hidden meanwhile, so Close
        // ignores taps.
        yield return new WaitForSeconds(1.5f);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeGoldTip);
    }
    public void Watch()
    {
        AudioManager.PlaySound(AudioManager.Audio.ClickMid);
        TJAds.Param param = new TJAds.Param();
        param.cbi.Add(TJ.DevKit.EventType.发放奖励, delegate
        {
            // Example: doubleCoin 0 pays 59, while doubleCoin 120 pays 120.
            if (doubleCoin == 0) ADCallBack(59);
            else ADCallBack(doubleCoin);
        });
        param.cbi.Add(TJ.DevKit.EventType.没有广告, delegate
        {
            // Tip goes to GameScene when the game scene is in SceneList, otherwise to HomeScene.
            if (SceneManager.SceneList.Contains(SceneManager.SceneName.Game)) GameScene.instance.ShowTip("木有广告!!!");
            else HomeScene.instance.ShowTip("木有广告!!!");
        });
        TJAds.ShowReward(param);
    }
    public void Close()
    {
        // A hidden watch button means a reward is being paid, so closing waits for the coroutine
        // to close the panel.
        if (!Btn_Watch.activeSelf) return;
        AudioManager.PlaySound(AudioManager.Audio.Click2);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeGoldTip);
    }
    /// <summary>
    /// 重置界面中显示的金币数量
    /// </summary>
    /// <param name="gold"></param>
    public void SetDowble(int gold,bool _isdaily)
    {
        isdaily = _isdaily;
        doubleCoin = gold;
        normalText.SetActive(false);
        coinText.gameObject.SetActive(true);
        coinText.text = doubleCoin.ToString();
        doubleText.GetComponent<Text>().text = "观看视频获得双倍奖励!";
        doubleText.SetActive(true);
        coinText.text = doubleCoin.ToString();
        if (TJApp.channel == "vivo")
        {
            for (int i = 0; i < needvivoHide.Length; i++)
            {
                needvivoHide[i].SetActive(false);
            }
            for (int j = 0; j < needvivoShow.Length; j++)
            {
                needvivoShow[j].SetActive(true);
            }
        }
    }
    void Reset()
    {
        doubleCoin = 0;
        normalText.SetActive(true);
        doubleText.SetActive(false);
        coinText.gameObject.SetActive(true);
    }
}
