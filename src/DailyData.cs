/*
 * Fills the daily-challenge summary: a chosen-date label, two parallel arrays of star objects, and
 * a progress bar. LastStarNum, stored in PlayerPrefs, remembers how many of today's stars have
 * already been shown. Check animates only the stars beyond it and then saves DailyScene.StarNum,
 * so reopening the panel shows them without replaying the animation.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class DailyData : MonoBehaviour
{
    public Text Text_ChooseDay;

    public GameObject[] StarObj1;
    public GameObject[] StarObj2;

    public Image DailyLvProgress;

    public static int LastStarNum
    {
        // The saved value applies only in the Daily scene while today's date is selected.
        // Otherwise the getter returns StarNum, so no star counts as new.
        get { if (SceneManager.CurrentScene == SceneManager.SceneName.Daily) { if(DailyScene.CalendarMonth == System.DateTime.Now.Month) { if(DailyScene.ChooseDay == System.DateTime.Now.Day) { return PlayerPrefs.GetInt("LastStarNum"); } } } return DailyScene.StarNum; }
        set { PlayerPrefs.SetInt("LastStarNum", value); }
    }

    public void Check()
    {
        Text_ChooseDay.text = ((DailyScene.Ab_Month)DailyScene.CalendarMonth).ToString() + " " + DailyScene.ChooseDay;

        foreach (GameObject obj in StarObj1)
        {
            // Killing earlier tweens before resetting scale stops a previous Check's animations
            // from overriding the new state.
            obj.transform.DOKill();
            obj.transform.localScale = Vector3.zero;
        }
        foreach (GameObject obj in StarObj2)
        {
            obj.transform.DOKill();
            obj.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < DailyScene.StarNum; i++)
        {
            // Example: with LastStarNum 1 and StarNum 3, star 0 is set instantly, while stars 1
            // and 2 grow with delays of 0.3 s and 0.4 s as their StarObj2 partners shrink.
            if (DailyScene.CalendarMonth == System.DateTime.Now.Month && DailyScene.ChooseDay == System.DateTime.Now.Day && i + 1 > LastStarNum)
            {
                StarObj1[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f + i * 0.1f);
                StarObj2[i].transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).SetDelay(0.1f + i * 0.1f);
            }
            else
            {
                StarObj1[i].transform.localScale = Vector3.one;
                StarObj2[i].transform.localScale = Vector3.zero;
            }
        }
        // DailyLv values 0–5 map to fixed fill amounts, and any other value leaves the bar
        // unchanged.
        switch (DailyScene.DailyLv)
        {
            case 0:
                DailyLvProgress.fillAmount = 0;
                break;
            case 1:
                DailyLvProgress.fillAmount = 0.09f;
                break;
            case 2:
                DailyLvProgress.fillAmount = 0.31f;
                break;
            case 3:
                DailyLvProgress.fillAmount = 0.53f;
                break;
            case 4:
                DailyLvProgress.fillAmount = 0.76f;
                break;
            case 5:
                DailyLvProgress.fillAmount = 1f;
                break;
        }

        // The save comes after the loop, which still reads the old LastStarNum. Writing it earlier
        // would make every star appear instantly.
        if (SceneManager.CurrentScene == SceneManager.SceneName.Daily) { if (DailyScene.CalendarMonth == System.DateTime.Now.Month) { if (DailyScene.ChooseDay == System.DateTime.Now.Day) { LastStarNum = DailyScene.StarNum; } } }
    }
}
