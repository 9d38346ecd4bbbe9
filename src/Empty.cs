/*
 * Shows one character slot of an answer word. Set stores the character and reward flag, picks a
 * themed background and, for rewards, clones Img_Word into a star marker. ShowAnswer and ShowTip
 * reveal the character with different tints and DOTween scale sequences, and both hide the star.
 * While enabled, the slot listens to GameManager.CheckTheme, which reapplies the character and
 * background sprite.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Empty : MonoBehaviour
{
    private string Answer;
    public Text text;
    public Image Img_Word;
    private Image Img_star;
    private bool Bo_Reward;
    public ParticleSystem Ef_Star;
    public Animation Anim;

    public void Set(string _answer, bool _reward = false)
    {
        Answer = _answer;
        Bo_Reward = _reward;
        if (_reward)
        {
            GetComponent<Image>().sprite = SpriteManager.Load(string.Format("Theme{0}/Empty_Reward.png", GameManager.ThemeID));
            // The star is a copy of Img_Word, centred in the slot and moved to the first sibling
            // so it draws behind the other children.
            Img_star = Instantiate(Img_Word, Img_Word.transform.position, Quaternion.identity);
            Img_star.sprite = SpriteManager.Load("Empty_Star.png");
            Img_star.color = Color.white;
            Img_star.transform.SetParent(transform, false);
            Img_star.transform.localPosition = Vector3.zero;
            Img_star.transform.SetAsFirstSibling();
            Img_star.SetNativeSize();
            Img_star.enabled = true;
        }
        else
        {
            GetComponent<Image>().sprite = SpriteManager.Load(string.Format("Theme{0}/Empty.png", GameManager.ThemeID));
        }
    }

    private void OnEnable()
    {
        GameManager.CheckTheme += CheckTheme;
        Anim.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GameManager.CheckTheme -= CheckTheme;
    }

    public void ShowAnswer()
    {
        // A star exists only on reward slots; revealing one hides it and plays the gold effect
        // here, while ShowTip hides it with no effect.
        if (Img_star != null)
        {
            Img_star.gameObject.SetActive(false);
            GameScene.instance.GetGoldEffect(transform.position);
        }

        if (DailyScene.Bo_DailyChallenge)
        {
            GameScene.instance.AddScoreEffect(transform.position);
        }

        // Full-opacity brown; ShowTip uses the same RGB at half alpha, so a tipped character looks
        // faded until the answer is revealed.
        text.color = new Color(138f / 255, 91f / 255,  40f / 255,  255f / 255);
        Img_Word.transform.localScale = Vector3.zero;
        CheckTheme();
        Img_Word.enabled = true;
        // Stops any tween still running on the word, such as an unfinished ShowTip scale, before
        // the reveal sequence starts.
        Img_Word.transform.DOKill();
        Ef_Star.Play();
        Anim.gameObject.SetActive(false);
        // Scale sequence: 0 to 0.3 in 0.05 s, a 0.07 s hold at 0.3, growth to 1.4 over 0.25 s,
        // then 0.9 and finally 1 over 0.1 s each.
        Img_Word.transform.DOScale(Vector3.one * 0.3f, 0.05f).SetEase(Ease.OutQuart).OnComplete(() =>
        {
            Img_Word.transform.DOScale(Vector3.one * 0.3f, 0.07f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                Img_Word.transform.DOScale(Vector3.one * 1.4f, 0.25f).SetEase(Ease.OutQuart).OnComplete(() =>
                {
                    Img_Word.transform.DOScale(Vector3.one * 0.9f, 0.1f).OnComplete(() =>
                    {
                        Img_Word.transform.DOScale(Vector3.one * 1f, 0.1f);
                    });
                });
            });
        });
    }

    public void ShowTip()
    {
        if (Img_star != null)
        {
            Img_star.gameObject.SetActive(false);
        }
        text.color = new Color(138f / 255,
            91f / 255,
            40f / 255,
            0.5f);
        Img_Word.transform.localScale = Vector3.zero;
        CheckTheme();
        Img_Word.enabled = true;
        // Grows to 1.2, then settles at 0.9 rather than 1; the hint animation plays only outside
        // the daily challenge.
        Img_Word.transform.DOScale(Vector3.one * 1.2f, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (!DailyScene.Bo_DailyChallenge)
            {
                Anim.gameObject.SetActive(true);
                Anim.Play();
            }
            Img_Word.transform.DOScale(Vector3.one * 0.9f, 0.1f).SetEase(Ease.OutBack);
        });
    }

    private void CheckTheme()
    {
        // The text is assigned only here, so the character is filled in when the slot is revealed
        // or tipped, or when the theme event fires.
        text.text = Answer;
        if (Bo_Reward)
        {
            GetComponent<Image>().sprite = SpriteManager.Load(string.Format("Theme{0}/Empty_Reward.png", GameManager.ThemeID));
        }
        else
        {
            GetComponent<Image>().sprite = SpriteManager.Load(string.Format("Theme{0}/Empty.png", GameManager.ThemeID));
        }
    }
}
