/*
 * Plays a coin reward animation. ShowAnim shows the current gold total, labels the coin source
 * with the reward, fades the gold display in and starts PlayCoinGetAni. That coroutine fades the
 * source image out and spawns coins attached to it, which scatter and then fly to the gold
 * display. It also counts the label up to GameManager.Gold and finally fades the display out and
 * brings the source back. coinFactory must be set, in the inspector or through SetCoinFac, before
 * ShowAnim runs.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RewardEffect : MonoBehaviour
{

    public CanvasGroup GoldCG;
    public CanvasGroup GoldTipCG;
    public Text Text_Gold;
    public Text Text_GoldTip;
    public GameObject coinFactory;
    public Text coinFactoryText;
    public GameObject coinPrefab;

    IEnumerator lastc;
    private void OnEnable()
    {
        // Both displays are hidden on every enable, so each reward starts from invisible.
        GoldCG.alpha = 0f;
        GoldTipCG.alpha = 0f;
        GoldTipCG.gameObject.SetActive(false);
    }

    public float TipHeight = -1f;
    /// <summary>
    /// Tweens on the old source image are killed and it is set to opaque white, so a swap in the
    /// middle of a fade does not leave it faded out.
    /// </summary>
    public void SetCoinFac(GameObject _coinFactory)
    {
        if (coinFactory!=null)
        {
            coinFactory.GetComponent<Image>().DOKill();
            coinFactory.GetComponent<Image>().color = new Color(1, 1, 1, 1);
          
        }
     
       coinFactory = _coinFactory;
    }

    public void SetOri()
    {
    }
  
    public void ShowAnim(int _gold)
    {
        Text_Gold.text = GameManager.Gold.ToString();
        
        lastc = IE_Anim(_gold);

        if (coinFactoryText != null)
        {
            coinFactoryText.text = "+" + _gold;
            // The label starts transparent and PlayCoinGetAni fades it in.
            coinFactoryText.color = new Color(1, 1, 1, 0);
        }

        GoldCG.DOFade(1f, 0.2f);

        StartCoroutine(PlayCoinGetAni());
    }


    IEnumerator IE_Anim(int _gold)
    {
        yield return new WaitForSeconds(0.5f);
        lastc = null;
        GoldTipCG.transform.DOMove(GoldCG.transform.position, 1f).OnComplete(() =>
        {
        });
    }

    public IEnumerator PlayCoinGetAni(int level = 10)
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so this total is read
        // before the caller adds the reward. ClickGoldTipScene adds 250 after ShowAnim, so 1000
        // counts up to 1250.
        int tempScore = GameManager.Gold;//获取玩家总分
        Debug.Log("tempScore:" + tempScore);
        coinFactory.GetComponent<Image>().DOFade(0f, 0.2f);
        if (coinFactoryText != null)
        {
            coinFactoryText.DOFade(1f, 0.2f);
        }
        yield return new WaitForSeconds(0.1f);
        int coinCount = 0;
        // level sets how many coins are spawned, 10 by default.
        for (int i = 0; i < level; i++)
        {
            GameObject coin = GameObject.Instantiate<GameObject>(coinPrefab);
            coin.gameObject.SetActive(true);
            coin.transform.AttachTo(coinFactory.transform);                      //新建的金币对象父级为样板的
            // Each coin scatters to a random point within ±0.5 on x and ±1 on y of the source.
            Vector3 offsetPos = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-1f, 1f));
            MyCurve curve = coin.GetComponent<MyCurve>();
            coin.GetComponent<RectTransform>().DOLocalMove(offsetPos, Random.Range(0.2f, 0.4f)).SetEase(curve.curve1).OnComplete(() =>       //待显示后移动到固定位置
            {
                float f = Random.Range(0.4f, 0.8f);
                // GameManager.Gold is read when this tween is created, after the scatter. Each
                // coin creates its own tween on the same shared tempScore.
                DOTween.To(() => tempScore, x => tempScore = x, GameManager.Gold, 0.4f).SetEase(Ease.InCubic).OnUpdate(
                    () => {
                        Text_Gold.text = tempScore.ToString();
                    }).OnComplete(() =>
                  {
                      Text_Gold.text = GameManager.Gold.ToString();
                      GoldCG.DOKill();
                      GoldCG.DOFade(0f, 0.2f);
                      coinFactory.GetComponent<Image>().DOFade(1f, 0.2f);
                      if (coinFactoryText != null)
                      {
                          coinFactoryText.DOFade(0f, 0.2f);
                      }
                  }).SetDelay(0.4f);
                coin.transform.DOScale(0.5f, f).SetEase(curve.curve2);
                // Coins fly to the gold display's world position and are destroyed when they
                // arrive.
                coin.transform.DOMove(GoldCG.transform.position, f).SetEase(curve.curve2).OnComplete(() =>       //待显示后移动到固定位置
                {
                    coinCount++;
                    GameObject.Destroy(coin);
                });
            });
        }
    }






}
