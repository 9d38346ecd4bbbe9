/*
 * A pop-up inviting the player to the daily challenge. OpenScene scales and fades its board in,
 * Close dismisses it, and Go closes it and tells the linked MenuScene to switch to the daily
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyTipScene : SceneCtrl
{
    public Transform Tran_Board;
    public MenuScene ms;
    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);

        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.OutQuad);

        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }
    public override void CloseScene()
    {

        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // The panel is deactivated only after the fade completes.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.OutQuad).OnComplete(delegate { gameObject.SetActive(false); });
    }

    void OnEnable()
    {

    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.DailyTip);
    }
    public void Go()
    {
        AudioManager.PlaySound(5);
        SceneManager.instance.CloseScene(SceneManager.SceneName.DailyTip);
        ms.ChangeToDaily();
    }
}
