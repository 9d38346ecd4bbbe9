/*
 * Runs the gold reward panel, which works like a slot machine. OnEnable resets six digit reels and
 * the coin sprites. Spin starts a coroutine that picks an amount, stops the first three reels on
 * its digits, credits the gold, closes the panel and may open the doubling offer. The shared
 * Bo_Rolling flag is set when spinning starts and cleared when the third reel lands; this tells
 * each coin's endless bounce to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldReward : SceneCtrl
{
    /// <summary>
    /// 滚动的奖励  这些是金币和时间
    /// </summary>
    public Transform[] Tran_Reward;
    /// <summary>
    /// 显示这次滚动出来的unity记分文本
    /// </summary>
    public Text[] Text_Reward;

    public Image Img_Title;

    public Sprite Sp_Daily;
    /// <summary>
    /// 点击开始滚动的按钮
    /// </summary>
    public GameObject Btn_Spin;

    public GameObject DaiylTip;
    public Transform Tran_Board;
    /// <summary>
    /// 滚动的金币
    /// </summary>
    public Transform[] Tran_Coins;

    bool Bo_Rolling;

    public RewardEffect RE;

    public FreeGoldTipScene fgt;

    public HomeScene home;
    /// <summary>
    /// Seconds for one reel pass from 1.4 to -1.4 local Y. The entry drop and the final drop each
    /// take half of it.
    /// </summary>
    float RollRate = 0.2f;

    /// <summary>
    /// Digits of the chosen amount, filled in before the reel callbacks read them. Reel 0 shows the
    /// units digit, reel 1 the tens and reel 2 the hundreds.
    /// </summary>
    int[] TargetGold = new int[3];

    public override void OpenScene()
    {
        // Tweens on the canvas group are killed before reopening, so a close fade that is still
        // running cannot fire its OnComplete and hide the panel again. Both the pop-in and the
        // fade last 0.2 s and ignore time scale.
        Tran_Board.localScale = Vector3.zero;
        //用于清除所有以target为目标的补间，也可设置为仅用于清除特定属性或者特定补间：
        CG.DOKill(false);
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetEase(Ease.OutBack).SetUpdate(true);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetUpdate(true);

        CG.DOFade(0, 0.2f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Runs on every activation, so each opening starts from the same state. Reels 0 to 2 rest at Y
    /// 0 showing 0, and reels 3 to 5 wait above at 1.4 with random digits.
    /// </summary>
    void OnEnable()
    {
        // 显示提示
        DaiylTip.SetActive(home.gameObject.activeSelf);
        // 显示标题
        if (home.gameObject.activeSelf)
        {
            Img_Title.overrideSprite = Sp_Daily;
        }
        else
        {
            Img_Title.overrideSprite = null;
        }
        Img_Title.SetNativeSize();
        Btn_Spin.SetActive(true);

        //初始化出现时间第一个和第二个的奖励的位置----
        for (int i = 0; i < 3; i++)
        {
            DateSetting.SetLocalPositionY(Tran_Reward[i], 0);
            Text_Reward[i].text = "0";
        }
        for (int i = 3; i < 6; i++)
        {
            DateSetting.SetLocalPositionY(Tran_Reward[i], 1.4f);
            Text_Reward[i].text = Random.Range(0, 10).ToString();
        }


        //在家吧金币滚到顶端
        foreach (Transform item in Tran_Coins)
        {
            // Leftover loops from the last spin are killed first; otherwise they would keep moving
            // the coin after it is reset.
            item.DOKill(false);
            DateSetting.SetLocalPositionY(item, 1.4f);
        }

    }

    public void Spin()
    {
        StartCoroutine(IESpin());
    }

    IEnumerator IESpin()
    {
        AudioManager.PlaySound((int)AudioName.Click, false);

        AudioManager.PlaySound((int)(AudioName.GoldReward_Loop), true);

        Bo_Rolling = true;
        foreach (var _t in Tran_Coins)
        {
            // Each coin jumps to a random height, then bounces by 0.4 to 0.6 in an endless yoyo.
            // At every half-cycle it checks Bo_Rolling. Once the flag is false, the coin kills its
            // loop and, if it is above its base, drops back to it.
            _t.DOLocalMoveY(Random.Range(1.3f, 1.6f), Random.Range(0.1f, 0.2f), false).OnComplete(() =>
            {
                float _y = _t.localPosition.y;
                float _s = Random.Range(0.15f, 0.25f);
                _t.DOLocalMoveY(_y + Random.Range(0.4f, 0.6f), _s, false).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
                {
                    if (!Bo_Rolling)
                    {
                        _t.DOKill(false);
                        if (_t.localPosition.y > _y)
                        {
                            _t.DOLocalMoveY(_y, _s);
                        }
                    }
                });
            });
        }

        Btn_Spin.SetActive(false);

        //生成奖励的数据
        int _gold;
        // With home active the amount is 70–89 below 120 gold, else 30–69. For chapters up to 10
        // it is 50–59 or 30–49, and beyond that 30–49 or 20–49. Unity's integer Random.Range
        // excludes the upper bound.
        if (home.gameObject.activeSelf)
        {//主界面收集箱
           
            if (GameManager.Gold < 120)
            {
                 _gold = Random.Range(70, 90);
            }
            else {
                _gold = Random.Range(30, 70);
            }
            

        }
        else
        {//关卡内部完成界面
            if (ChapterScene.CurrentChapter <= 10)
            {
                if (GameManager.Gold < 120)
                {
                    _gold = Random.Range(50, 60);
                }
                else {
                    _gold = Random.Range(30, 50);
                }
                

            }
            else
            {
                

                    if (GameManager.Gold < 120)
                    {
                         _gold = Random.Range(30, 50);
                    }
                    else {
                        _gold = Random.Range(20, 50);
                    }
               
            }
        }

        // Example: 57 gives units 7, tens 5 and hundreds 0. Every range stays under 100, so reel 2
        // always shows 0.
        TargetGold[0] = _gold % 10;
        TargetGold[2] = _gold / 100;
        TargetGold[1] = (_gold / 10) % 10;
        //====finish====

        for (int i = 0; i < 3; i++)
        {
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            int _i = i;
            _t.DOLocalMoveY(-1.4f, RollRate / 2).SetEase(Ease.Linear).OnComplete(() =>
            {
                DateSetting.SetLocalPositionY(_t, 1.4f);
                // Reel i makes 5 + 3i passes, with a random digit on each pass, and lands on its
                // target digit. The reels stop at about 1.2 s, 1.8 s and 2.4 s.
                _t.DOLocalMoveY(-1.4f, RollRate).SetEase(Ease.Linear).SetLoops(5 + _i * 3).OnStepComplete(() =>
                {
                    _text.text = Random.Range(0, 10).ToString();
                }).OnComplete(() =>
                {
                    _text.text = TargetGold[_i].ToString();
                    DateSetting.SetLocalPositionY(_t, 1.4f);
                    _t.DOLocalMoveY(0, RollRate / 2).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        AudioManager.PlaySound((int)(AudioName.GoldReward_Win), false);

                        // Only the last reel to stop ends the spin: it clears Bo_Rolling so the
                        // coins settle, and calls audiogot half a second later.
                        if (_i == 2)
                        {
                            AudioManager.Stop(16);//暂停音效

                            Bo_Rolling = false;  //--- 如果是第三个扭蛋已经滚动完   暂停展示其他硬币的滚动

                            Invoke("audiogot", 0.5f);//金币快出现但没出现的时候  播放音效
                        };
                    });
                });
            });
        }


        // 另外3个   在片头的  直接循环等待时间  跟延迟
        for (int i = 3; i < 6; i++)
        {
            Transform _t = Tran_Reward[i];
            Text _text = Text_Reward[i];
            // Reels 3 to 5 only flicker for 6, 9 and 12 passes and never get a target digit.
            _t.DOLocalMoveY(-1.4f, RollRate).SetEase(Ease.Linear).SetLoops(6 + (i - 3) * 3).OnStepComplete(() =>
            {
                _text.text = Random.Range(0, 10).ToString();
            });
        }

        // 显示提示信息  在关卡内部完成界面  这个更新的文本 会在success界面中显示
        if (home.gameObject.activeSelf)
        {//主界面收集箱奖励

        }
        else if (SuccessScene.instance != null)
        {
            SuccessScene.instance.GiftObj.SetActive(false);
            SuccessScene.instance.Text_ChapterReward.text = "+" + _gold;
        }

        // The 3.6 s wait covers the last reel, which lands at about 2.4 s.
        yield return new WaitForSeconds(RollRate * 18);
        
        //粒子特效---
        RE.ShowAnim(_gold);//实例化飘出来的金币的粒子特效---
        // Gold is credited only here. The ranges above were chosen from the balance before this
        // spin.
        GameManager.Gold += _gold;//奖励页面滚动的金币的存储

        yield return new WaitForSeconds(1.5f);//中间的停顿时间 

        if (SuccessScene.instance != null)
        {
            SuccessScene.instance.AddGold(_gold);

            // 以下设置是在收集箱中 收集到的金币，返回到success界面中  的上部界面中
            SuccessScene.instance.Text_Tip.text = "点击空白处继续";
            SuccessScene.instance.rateUS.SetActive(true);
            SuccessScene.instance.rateUS.GetComponent<CanvasGroup>().alpha = 0;
            SuccessScene.instance.rateUS.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
        }
        //关闭收集箱界面
        SceneManager.instance.CloseScene(SceneManager.SceneName.GoldReward);



        // From chapter 3 on, when a rewarded ad is ready, the doubling offer opens after the close
        // request. It gets the same amount and the home-screen flag.
        if (ChapterScene.CurrentChapter >= 3 && TJAds.RewardReady(new TJAds.Param())) //三关之后才会弹出封面
        {//如果奖励广告准备好了，那么奖励的金币都加倍
            SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
            fgt.SetDowble(_gold, home.gameObject.activeSelf); 
        }
    }

    void audiogot()
    {
        AudioManager.PlaySound((int)(AudioName.GoldReward_GetGold), false);
    }
}
