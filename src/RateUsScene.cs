/*
 * Runs a star-rating dialog across three boards: o1 to choose stars, o2 after a five-star pick and
 * o3 for any other pick. OpenScene clears the feedback field, shows o1 and rebuilds the star list.
 * It also resets the selection to none, so it must run before SelectStar. SelectStar records a
 * zero-based star index and lights the stars up to it, and Submit1 uses that index to swap boards.
 * SetRateInfo copies the typed text onto SuccessScene, and every close calls
 * SuccessScene.instance.Send before animating out. CallMail opens an Android mail composer in the
 * same way as the other rating panel.
 */
using System;
using DG.Tweening;
using Framework;
using UnityEngine;
using UnityEngine.UI;

public class RateUsScene : SceneCtrl
{
    public Transform Tran_Board;
    public Button rateBtn;
    public Text rateText;
    /// <summary>
    /// Zero-based index of the chosen star, or -1 when none is chosen. A value of 4 means five
    /// stars.
    /// </summary>
    private int startCount;
    public GameObject starsRoot;
    public GameObject starsBGRoot;
    /// <summary>
    /// Filled in OpenScene from the first five children of the Stars object. SelectStar indexes it,
    /// so it is empty until the panel has opened once.
    /// </summary>
    private GameObject[] stars;
    private GameObject[] starsBGs;
    /// <summary>
    /// Three alternative boards, and Tran_Board always points at the one on screen so that the
    /// close animation shrinks the right one.
    /// </summary>
    public GameObject o1;
    public GameObject o2;
    public GameObject o3;
    public InputField inputField;


    public override void OpenScene()
    {
        // Clears feedback left from an earlier visit.
        inputField.text = String.Empty;
        PlayerPrefs.SetInt("RateUs",1);
        Tran_Board=o1.transform;
        Tran_Board.gameObject.SetActive(true);
        Tran_Board.localScale=Vector3.zero;
        Tran_Board.DOScale(ScreenHelper.size,0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);

        // Rebuilt on every open. A Stars object with fewer than five children makes GetChild throw
        // here.
        stars = new GameObject[5];
        starsBGs = new GameObject[5];
        starsRoot = gameObject.FindChild("Stars");
        starsBGRoot = gameObject.FindChild("StarsBG");
        for (int i = 0; i < 5; i++)
        {
            stars[i] = starsRoot.transform.GetChild(i).gameObject;
        }
        o1 = gameObject.FindChild("o1");
        o2 = gameObject.FindChild("o2");
        o3 = gameObject.FindChild("o3");
        // -1 sends a submit without a selection down the non-five-star branch to o3.
        startCount = -1;
    }

    public override void CloseScene()
    {
        
    // Runs on every close, whichever button led here, before the exit animation starts.
    SuccessScene.instance.Send();
        Tran_Board.DOScale(Vector3.zero,0.2f).SetUpdate(true).SetEase(Ease.InBack);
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
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }

    public void Go()
    {
        AudioManager.PlaySound(5);
       
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
        
        
    }

    public void SelectStar(int index)
    {
        // The rate button becomes usable only once a star has been picked.
        rateBtn.interactable = true;
        AudioManager.PlaySound(5);
        startCount = index;
        // Shows stars 0 through index and hides the rest; for example, index 2 shows three stars.
        for (int i = 0; i < 5; i++)
        {
            stars[i].SetActive(index >= i);
        }
    }

    public void SetRateInfo()
    {
        // Stores the text before the close request, whose CloseScene then calls Send.
        SuccessScene.instance.info = inputField.text;
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }

  public  void Submit1()
    {
        
        AudioManager.PlaySound(5);
        // HasRate is set on any submit, whatever the star count.
        PlayerPrefs.SetInt("HasRate",1);
        
        // Index 4 is the fifth star. Any other value, including -1 when nothing was chosen, takes
        // the else branch.
        if (startCount == 4)
        {
            // Hides the current board before Tran_Board is repointed, so only the new board stays
            // visible and animates.
            Tran_Board.gameObject.SetActive(false);  
            Tran_Board = o2.transform;
            Tran_Board.gameObject.SetActive(true);
            Tran_Board.localScale = Vector3.zero;
            Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
            rateText.text = " Give us a 5-star on store? ";
        }
        else
        {
            Tran_Board.gameObject.SetActive(false);  
            Tran_Board = o3.transform;
            Tran_Board.gameObject.SetActive(true);
            Tran_Board.localScale = Vector3.zero;
            Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        }
        
        // Closes the ThemeTip scene, not this one; this panel stays open on the new board.
        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
    }

    /// <summary>
    /// 5-star
    /// </summary>
 public void RateUS()
    {
        AudioManager.PlaySound(5);
      SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
    }

   public void CallMail()
   {
       // Builds the same ACTION_SENDTO mail intent as the other rating panel, but finishes by
       // closing RateUs.
       AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

       AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

       intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SENDTO")); 

       AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

       AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "mailto:feedback@support.example");

                   intentObject.Call<AndroidJavaObject>("setData", uriObject); 

                   string subject = "PackageName:" + "com.gocrossword.free" + '\n' +
                                    "Version:" + Application.version + '\n' +
                                    "DeviceName:" + SystemInfo.deviceName + '\n' +
                                    "DeviceType" + SystemInfo.deviceType;

                   intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject); 

                   intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"We will get your suggestion!");

                   AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                   AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                   currentActivity.Call("startActivity", intentObject); 
                   SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
   }
}
