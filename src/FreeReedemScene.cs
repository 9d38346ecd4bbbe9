/*
 * Lets the player type a redeem code for gold. Watch checks the input for three code markers, and
 * each type is single use through a PlayerPrefs key named after its marker. A match whose
 * remainder parses as an integer pays 240, 360 or 480 gold. Payment runs through ADCallBack: a
 * coroutine hides the input, shows the coin image and amount, adds the gold and closes the panel
 * 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FreeReedemScene : SceneCtrl
{
    public static FreeReedemScene instance;
    public RewardEffect RE;
    public Transform Tran_Board, Tran_Light;
    public GameObject Btn_Watch;
    public Text coinText;
    public InputField inputField;
    public Image coinImage;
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
        // Clearing the amount text, hiding the coin image and showing an empty input readies the
        // panel for a new code on every open.
        coinText.text = string.Empty;
        coinImage.color = new Color(1, 1, 1, 0);
        inputField.gameObject.SetActive(true);
        inputField.text = string.Empty;
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate() { gameObject.SetActive(false); });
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
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }
    public void ADCallBack(int _gold)
    {
        StartCoroutine(IE_GetReward(_gold));
    }
    IEnumerator IE_GetReward(int _gold)
    {
        inputField.gameObject.SetActive(false);
        // The coin image becomes opaque only once a reward is paid.
        coinImage.color = new Color(1, 1, 1, 1);
        AudioManager.PlaySound(AudioManager.Audio.Save);
        // Hiding the watch button also makes Close ignore taps until the coroutine closes the
        // panel.
        Btn_Watch.SetActive(false);
        coinText.text = _gold + string.Empty;
        RE.ShowAnim(_gold);
        GameManager.Gold += _gold;
        yield return new WaitForSeconds(1.5f);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeReedem);
    }
    public void Watch()
    {
        int giveGold = 0;
        string temp = inputField.text;
        int a;
        #region new 
        // Contains matches the marker anywhere in the input, and Replace strips every copy of it;
        // for example, the marker followed by 123 parses, while the marker followed by abc fails.
        if (temp.Contains("AZSJSLL"))
        {
            // Once the key exists, any later code of this type is refused before it is parsed.
            if (PlayerPrefs.HasKey("AZSJSLL"))
            {
                Tip("同种类型的兑换码只能使用一次哦～");
                return;
            }
            else
            {
                if (int.TryParse(temp.Replace("AZSJSLL", string.Empty), out a))
                {
                    // The used flag is stored before the payout starts.
                    PlayerPrefs.SetInt("AZSJSLL", 1);
                    giveGold = 240;
                }
                else
                {
                    Tip("兑换码错误!!!");
                }
            }
        }
        // These blocks are not exclusive: an input holding several markers runs each unused block,
        // and the last one that parses sets giveGold.
        if (temp.Contains("BZSJSLL"))
        {
            if (PlayerPrefs.HasKey("BZSJSLL"))
            {
                Tip("同种类型的兑换码只能使用一次哦～");
                return;
            }
            else
            {
                if (int.TryParse(temp.Replace("BZSJSLL", string.Empty), out a))
                {
                    PlayerPrefs.SetInt("BZSJSLL", 1);;
                    giveGold = 360;
                }
                else
                {
                    Tip("兑换码错误!!!");
                }
            }
        }
        if (temp.Contains("CZSJSLL"))
        {
            if (PlayerPrefs.HasKey("CZSJSLL"))
            {
                Tip("同种类型的兑换码只能使用一次哦～");
                return;
            }
            else
            {
                if (int.TryParse(temp.Replace("CZSJSLL", string.Empty), out a))
                {
                    PlayerPrefs.SetInt("CZSJSLL", 1);
                    giveGold = 480;
                }
                else
                {
                    Tip("兑换码错误!!!");
                }
            }
        }
        #endregion

        // A used code has shown its own tip and returned above; any other path that leaves
        // giveGold at 0 shows the generic error tip.
        if (giveGold != 0)
        {
            ADCallBack(giveGold);
        }
        else
        {
            Tip("兑换码错误!!!");
        }
    }
    public void Tip(string s)
    {
        // Tip goes to GameScene when the game scene is in SceneList, otherwise to HomeScene.
        if (SceneManager.SceneList.Contains(SceneManager.SceneName.Game)) GameScene.instance.ShowTip(s);
        else HomeScene.instance.ShowTip(s);
    }
    public void Close()
    {
        // Closing is refused while a payout is running.
        if (!Btn_Watch.activeSelf) return;
        AudioManager.PlaySound(AudioManager.Audio.Click2);
        SceneManager.instance.CloseScene(SceneManager.SceneName.FreeReedem);
    }
    /// <summary>
    /// 重置界面中显示的金币数量
    /// </summary>
    /// <param name="gold"></param>
    public void SetDowble(int gold, bool _isdaily)
    {
        // Stores the daily flag and keeps the amount text visible.
        isdaily = _isdaily;
        coinText.gameObject.SetActive(true);
    }
    void Reset()
    {
        coinText.gameObject.SetActive(true);
    }
}
