/*
 * Gift-pack popup with the same pop-in and fade-out as the other popups and a light rotating 45
 * degrees per second. Buy credits 960 gold, records the purchase under "Package" and hides the
 * home screen's package button.
 */
using DG.Tweening;
using UnityEngine;

public class PackageScene : SceneCtrl
{
    /// <summary>
    /// 弹窗的板块
    /// </summary>
    public Transform Tran_Board;
    /// <summary>
    /// 灯光
    /// </summary>
    public Transform Tran_Light;

    public override void OpenScene()
    {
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
    
    void Update()
    {
        //灯光动画
        Tran_Light.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }
    /// <summary>
    /// 点击购买
    /// </summary>
    public void Buy()
    {
        GameManager.Gold += 960;
        PlayerPrefs.SetInt("Package", 1);
        // Depends on HomeScene.instance, which is set in HomeScene.Awake.
        HomeScene.instance.Btn_Package.SetActive(false);
        AudioManager.PlaySound((int)AudioName.GetGold, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Package);
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    public void Close()
    {
        AudioManager.PlaySound((int)AudioName.Close, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Package);
    }
}
