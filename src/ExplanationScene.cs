/*
 * A help pop-up whose pages depend on the screen it was opened from. Setting CurrentPage clears
 * the old page dot and calls ShowPage, which fills the title, text and image, highlights the new
 * dot and sets the arrows and dot row from MaxPage. OnEnable resets to page 1 each time the panel
 * appears, and the arrow buttons move one page at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExplanationScene : SceneCtrl
{
    public Text Text_Title;
    public Text Text_Explanation;
    public Image Img_Content;
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public GameObject PointsObj;
    public GameObject FingerAnimObj;
    public Sprite Sp_Point;
    public Image[] Array_Points;
    private int MaxPage;
    private int currentpage = 1;
    /// <summary>
    /// The setter clears the old dot through currentpage before overwriting it. Hiding the arrows
    /// at either end is what keeps the page between 1 and MaxPage.
    /// </summary>
    private int CurrentPage
    {
        get
        {
            return currentpage;
        }
        set
        {
            if (currentpage != 0)
                Array_Points[currentpage - 1].overrideSprite = null;
            currentpage = value;
            ShowPage();
        }
    }

    /// <summary>
    /// Parallel arrays: index i holds the title and text for page i+1, and index 4 is the
    /// daily-challenge page.
    /// </summary>
    private string[] Array_Title = new string[] { "连接汉字", "填入方块", "使用道具", "额外词语", "每日挑战" };
    private string[] Array_Explanation = new string[] { "按一定的顺序连接汉字,形成一个词语,找出尽可能多的词语,通过关卡并获得奖励!",
                                                        "用正确的单词填入方块,有星星词语会带来金币奖励!",
                                                        "如果你觉得关卡太难,可以试试提示或洗牌的道具来帮助你过关.",
                                                        "额外单词找不齐也可以过关,然而额外词语每找到10个,就可以获得金币奖励.",
                                                        "每天有五关挑战,词语的字数越多得分越高,分数达到目标就能过关,过关越多,日历上点亮的星星越多!"};

    public Transform Tran_Board;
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
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.OutQuad).OnComplete(delegate { gameObject.SetActive(false); });
    }
    void OnEnable()
    {
        CurrentPage = 1;
    }

    void OnDisable()
    {
        FingerAnimObj.SetActive(false);
    }

    /// <summary>
    /// The content depends on where the user came from. Settings shows all four pages. Level 1_1
    /// (on first play) shows two. Daily, ExtraWords and level 1_3 show one fixed page each.
    /// </summary>
    void ShowPage()
    {
        if (SceneManager.LastScene == SceneManager.SceneName.Settings)
        {
            MaxPage = 4;
            // The finger animation plays only on the first page.
            FingerAnimObj.SetActive(CurrentPage == 1);
            Text_Title.text = Array_Title[CurrentPage - 1];
            Text_Explanation.text = Array_Explanation[CurrentPage - 1];
            // Page n loads image n, so pages 1–4 use 1.png to 4.png; the single-page cases load 7,
            // 4 and 3 instead.
            Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", CurrentPage));
            Img_Content.SetNativeSize();
            Array_Points[CurrentPage - 1].overrideSprite = Sp_Point;
            // Dots 3 and 4 appear for the four-page set and are hidden for the two-page set below.
            for (int i = 2; i < 4; i++)
                Array_Points[i].gameObject.SetActive(true);
        }
        else if(SceneManager.LastScene == SceneManager.SceneName.Daily)
        {
            MaxPage = 1;
            Text_Title.text = Array_Title[4];
            Text_Explanation.text = Array_Explanation[4];
            Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 7));
            Img_Content.SetNativeSize();
        }
        else if (SceneManager.LastScene == SceneManager.SceneName.ExtraWords)
        {
            MaxPage = 1;
            Text_Title.text = Array_Title[3];
            Text_Explanation.text = Array_Explanation[3];
            Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 4));
            Img_Content.SetNativeSize();
        }
        else
        {
            // These two cases apply only while Chapter1 progress is at most 1 or 3. If neither
            // matches, nothing is loaded and MaxPage keeps its value from the previous call.
            if (GameScene.CurrentLevel == "1_1" && PlayerPrefs.GetInt("Chapter1",0) <= 1)
            {
                MaxPage = 2;
                FingerAnimObj.SetActive(CurrentPage == 1);
                Text_Title.text = Array_Title[CurrentPage - 1];
                Text_Explanation.text = Array_Explanation[CurrentPage - 1];
                Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", CurrentPage));
                Img_Content.SetNativeSize();
                Array_Points[CurrentPage - 1].overrideSprite = Sp_Point;
                for (int i = 2; i < 4; i++)
                    Array_Points[i].gameObject.SetActive(false);
            }
            else if (GameScene.CurrentLevel == "1_3" && PlayerPrefs.GetInt("Chapter1",0) <= 3)
            {
                MaxPage = 1;
                Text_Title.text = Array_Title[2];
                Text_Explanation.text = Array_Explanation[2];
                Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 3));
                Img_Content.SetNativeSize();
            }
        }

        // A single page hides both arrows and the whole dot row.
        if (MaxPage == 1)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            PointsObj.SetActive(false);
        }
        else
        {
            if (CurrentPage == 1)
            {
                LeftArrow.SetActive(false);
                RightArrow.SetActive(true);
            }
            else if (CurrentPage == MaxPage)
            {
                LeftArrow.SetActive(true);
                RightArrow.SetActive(false);
            }
            else
            {
                LeftArrow.SetActive(true);
                RightArrow.SetActive(true);
            }
            PointsObj.SetActive(true);
        }
    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.Explanation);
    }

    /// <summary>
    /// No bounds check here; the hidden arrow at the last page prevents stepping past MaxPage.
    /// </summary>
    public void AddPage()
    {
        AudioManager.PlaySound(0);
        CurrentPage++;
    }
    public void ReducePage()
    {
        AudioManager.PlaySound(0);
        CurrentPage--;
    }
}
