/*
 * Drives the settings popup, which animates in and out with a board scale and a fade. Each time it
 * becomes active it hides the tip and moves the toggle knobs to match the AudioManager flags. Each
 * toggle method plays a click, flips its flag and calls Check, so the knob follows the new value.
 * Other buttons open the explanation scene, open the redeem scene, or open a privacy page chosen
 * by platform.
 */
using DG.Tweening;
using Framework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置
/// </summary>
public class SettingsScene : SceneCtrl
{
    public Transform Tran_SoundSwitch;
    public Transform Tran_MusicSwitch;
    public Transform Tran_Notification;
    public Transform Tran_Board;
    public Button restoreBtn;
    public CanvasGroup tip;


    public override void OpenScene()
    {
        // Zeroes the scale before activation, so the first frame does not show the board at full
        // size.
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
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        Check();
        // Hides the tip and stops its tweens every time the panel becomes active.
        tip.alpha = 0;
        tip.DOKill();
    }

    /// <summary>
    /// 检查当前设置
    /// </summary>
    void Check()
    {
        // Knobs sit at local x +0.31 when a flag is on and -0.31 when it is off, so Check just
        // maps each flag to a side.
        if (AudioManager.MusicSwitch)
        {
            Tran_MusicSwitch.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_MusicSwitch.SetLocalPositionX(-0.31f);
        }

        if (AudioManager.SoundSwitch)
        {
            Tran_SoundSwitch.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_SoundSwitch.SetLocalPositionX(-0.31f);
        }

        if (AudioManager.Notification)
        {
            Tran_Notification.SetLocalPositionX(0.31f);
        }
        else
        {
            Tran_Notification.SetLocalPositionX(-0.31f);
        }
    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Settings); 
    }

    public void OpenExplanation()
    {
        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }

    public void OpenRedeem()
    {
        AudioManager.PlaySound(5);
        SceneManager.instance.OpenScene(SceneManager.SceneName.FreeReedem);
    }

    public void SoundSwitch()
    {
        AudioManager.PlaySound(0);
        // The flag is flipped before Check, so the knob moves to the new state.
        AudioManager.SoundSwitch = !AudioManager.SoundSwitch;
        Check();
    }

    public void MusicSwitch()
    {
        AudioManager.PlaySound(0);
        AudioManager.MusicSwitch = !AudioManager.MusicSwitch;
        Check();
    }

    public void NotificationSwitch()
    {
        AudioManager.PlaySound(0);
        AudioManager.Notification = !AudioManager.Notification;
        Check();
    }

    public void Restore()
    {
    }

    public void PrivacyPolicy()
    {
        // Only iOS and Android open a page; every other platform does nothing.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
				    //IOS Privacy Policy
                   Application.OpenURL("https://privacy.example/policy/policy-ios.html");

                break;

            case RuntimePlatform.Android:
				    //Android Privacy Policy
				   Application.OpenURL("https://privacy.example/policy/policy-android.html");

                break;
            default:
			    	//none。。。
                break;
        }
    }
}
