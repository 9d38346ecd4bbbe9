/*
 * Runs the shop popup. OnEnable resets a timer and shows or hides the package row and the ad row,
 * resizing the board to fit. Buy turns a dollar price into whole cents, then grants gold or no-ads
 * by matching that price and sets haveBuy. CloseScene reads haveBuy, and if nothing was bought
 * while the game's tip flag is set, it clears the flag and opens the FreeTipTip scene. Update
 * counts _t up for about 3 s after enable, and Close plays its sound only within that window.
 */
using DG.Tweening;
using Framework;
using UnityEngine;

/// <summary>
/// 商店
/// </summary>
public class ShopScene : SceneCtrl
{
    public GameObject PackageObj;
    public GameObject adObj;
    public Transform Tran_Board;
    public RewardEffect RE;

    /// <summary>
    /// False on open and set by any Buy case that matches; CloseScene reads it to decide on the
    /// follow-up offer.
    /// </summary>
    private bool haveBuy;
    private void OnEnable()
    {
        // Restarts the timer each time the shop becomes active; Update counts it up from here.
        _t = 0;
        CheckPackage();
    }

    public override void OpenScene()
    {

        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        haveBuy = false;
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });


        // The follow-up scene opens only when nothing was bought this visit and the tip flag is
        // set. Clearing the flag first means one flag raise yields at most one FreeTipTip opening.
        if (!haveBuy)
        {
            if (GameScene.instance.b_TipOpen)
            {
                GameScene.instance.b_TipOpen = false;
                FreeTipTipScene.isReorder = false;
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeTipTip);
            }
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// 检查礼包
    /// </summary>
    private void CheckPackage()
    {
        // With the package row the board is 7.2 by 11.65, and without it 7.2 by 9.3.
        PackageObj.SetActive(GameManager.Bo_ShowPackage);
        adObj.SetActive(!GameManager.Bo_NoAdv);
        if(GameManager.Bo_ShowPackage)
            Tran_Board.GetComponent<RectTransform>().sizeDelta=new Vector2(7.2f,11.65f);
        else
            Tran_Board.GetComponent<RectTransform>().sizeDelta=new Vector2(7.2f,9.3f);
    }
    public void Close()
    {
        // Plays the close sound only while _t is still 3 or less, which is roughly the first 3 s
        // after the shop became active.
        if (_t <= 3f)
        {
            AudioManager.PlaySound(1);
        }
        SceneManager.instance.CloseScene(SceneManager.SceneName.Shop);
    }
    
    public GameObject home;
    public GameObject[] facs;

    public void Buy(float _dollar)
    {
        AudioManager.PlaySound(0);
        // Rounds to whole cents, since 0.99f * 100 can come out as 98.99999 and RoundToInt turns
        // that into 99. A price of -1 becomes -100, the no-ads case. A price with no case only
        // plays the click, and haveBuy stays false.
        switch (Mathf.RoundToInt(_dollar*100))
        {
            case -100:
                RE.SetOri();
                AudioManager.PlaySound(6);
                // Sets the no-ads flag, and CheckPackage then hides the ad row.
                GameManager.Bo_NoAdv = true;
                CheckPackage();
                haveBuy = true;
                break;
            case 99:
                RE.SetOri();
                // Each pack uses its own facs slot, indices 0 to 6, so facs needs at least seven
                // entries.
                RE.SetCoinFac(facs[1]);
                RE.ShowAnim(240);
                GameManager.Gold += 240;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
            
            case 199:
                RE.SetOri();
                RE.SetCoinFac(facs[0]);
                RE.ShowAnim(960);
                GameManager.Gold += 960;
                // The 1.99 pack is bought once: the Package pref is set and the home button
                // hidden, and CheckPackage redraws the rows from Bo_ShowPackage.
                PlayerPrefs.SetInt("Package", 1);
                HomeScene.instance.Btn_Package.SetActive(false);
                CheckPackage();
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
            
            case 299:
                RE.SetOri();
                RE.SetCoinFac(facs[2]);
                RE.ShowAnim(720);
                GameManager.Gold += 720;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;

            case 499:
                RE.SetOri();
                RE.SetCoinFac(facs[3]);
                RE.ShowAnim(1320);
                GameManager.Gold += 1320;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
          
            case 999:
                RE.SetOri();
                RE.SetCoinFac(facs[4]);
                RE.ShowAnim(2880);
                GameManager.Gold += 2880;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
            
            case 1999:
                RE.SetOri();
                RE.SetCoinFac(facs[5]);
                RE.ShowAnim(6240);
                GameManager.Gold += 6240;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
            
            case 4999:
                RE.SetOri();
                RE.SetCoinFac(facs[6]);
                RE.ShowAnim(18000);
                GameManager.Gold += 18000;
                AudioManager.PlaySound(6);
                haveBuy = true;
                break;
        }
    }

private float _t = 0f;

private void Update()
{
    // _t grows by the frame time until it passes 3 and then stops, so at 60 fps it settles near
    // 3.01 and Close stays silent from then on.
    if (_t <= 3f)    
    {
        _t += Time.deltaTime;
    }
}
}
