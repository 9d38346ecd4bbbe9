/*
 * Shows a rating prompt that pops its board in with a scale and fade, and on close shrinks and
 * fades it before deactivating. RateUS hides the rate button and asks the SDK to open the rating
 * page for the current channel. It then uses two chained timers to grant a 600 gold reward and
 * close the panel. CallMail opens an Android mail composer prefilled with app and device details,
 * then closes the panel. Every exit goes through SceneManager with SceneName.RateGame, so the
 * manager's close call is what runs CloseScene.
 */
using System;
using DG.Tweening;
using Framework;
using BelviNia.Rate;
using UnityEngine;
using UnityEngine.UI;

public class RateGameScene : SceneCtrl
{
    public Transform Tran_Board;
    public Button rateBtn;
    public Text rateText;
    /// <summary>
    /// Plays the coin animation in RateUS; the amount shown is the same 600 that is added to
    /// GameManager.Gold.
    /// </summary>
    public RewardEffect effect;


    public override void OpenScene()
    {
        // Writes the RateUs key as 1 every time the prompt opens, before any animation starts.
        PlayerPrefs.SetInt("RateUs",1);
        Tran_Board.gameObject.SetActive(true);
        Tran_Board.localScale=Vector3.zero;
        // The board grows from zero to ScreenHelper.size with an overshooting ease.
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is 0.
        Tran_Board.DOScale(ScreenHelper.size,0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // Kills any fade still running first, so a close fade in progress cannot complete and
        // deactivate the panel after it has been reopened.
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero,0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // Deactivation waits for the 0.2 s fade to finish, while the board shrinks over the same
        // 0.2 s.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateGame);
    }

    public void RateUS()
    {
        AudioManager.PlaySound(5);
        // Hides the button at once, so a second tap cannot start another SDK request and another
        // reward timer chain.
        rateBtn.gameObject.SetActive(false);

        // Maps the channel string to the SDK's channel enum. A channel with no matching case makes
        // no SDK call, but the reward below is still granted.
        switch (TJApp.channel)
        {
            case "taptap":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.taptap);
                break;

            case "haoyou":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.haoyou);
                break;

            case "baidu":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.baidu);
                break;

            case "oppo":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.oppo);
                break;

            case "vivo":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.vivo);
                break;

            case "lenovo":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.lenovo);
                break;

            case "xiaomi":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.xiaomi);
                break;

            case "qihoo":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.qihoo);
                break;

            case "4399":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.m4399);
                break;

            case "meizu":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.meizu);
                break;

            case "huawei":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.huawei);
                break;

            case "jiuyou":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.jiuyou);
                break;

            case "wandoujia":
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.jiuyou);
                break;
        }

        // Grants the reward 1 s after the tap, then closes 1.5 s after that, 2.5 s in all. Close
        // also plays the close sound.
        TimerManager.AddDelayTimer("delayGet", 1f, delegate(object[] EventArgs)
        {
           
            effect.ShowAnim(600);
            GameManager.Gold += 600;

            TimerManager.AddDelayTimer("delayGet2", 1.5f, delegate(object[] EventArgs2)
            {
                Close();
            });
        });
    }

    public void CallMail()
    {
        // Builds an Android Intent through Unity's JNI bridge, so this path only works on an
        // Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SENDTO")); 

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        // ACTION_SENDTO with a mailto URI limits the chooser to apps that handle email.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "mailto:feedback@support.example");

        intentObject.Call<AndroidJavaObject>("setData", uriObject); 

        // Puts the package, the app version, the device name and the device type on separate lines
        // of the subject.
        string subject = "PackageName:" + "com.gocrossword.free" + '\n' +
                         "Version:" + Application.version + '\n' +
                         "DeviceName:" + SystemInfo.deviceName + '\n' +
                         "DeviceType" + SystemInfo.deviceType;


        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject); 

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"We will get your suggestion!");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // Starts the intent from Unity's current activity. The panel then closes without waiting
        // for the mail app.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject); 
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateGame);
    }
}
