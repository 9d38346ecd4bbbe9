/*
 * Drives one cell of a month calendar grid. Awake reads the cell's sibling index: the first seven
 * cells become weekday headers, and the rest subscribe to DailyScene.CheckCalendar. Each Check
 * call turns the grid index into a day number, dims days later than today in the current month,
 * and shows either the saved star count or the day number. It also adds the cell's stars to
 * DailyScene.MonthStarCount. Choose passes a tap to DailyScene.instance.CheckChooseDay, but only
 * for filled, fully opaque cells.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class CalendarDate : MonoBehaviour
{
    public Text Content;
    int ID;

    public int Day = -1;

    public Transform[] Stars;
    int StarNum;

    void Awake()
    {
        // The grid position doubles as identity: indices 0–6 are the header row, and day cells
        // start at 7.
        ID = transform.GetSiblingIndex();
        if (ID < 7)
        {
            Content.text = ((DailyScene.Ab_Week)ID).ToString();
            return;
        }

        // Only day cells reach this line, so header cells never receive calendar updates.
        Content.fontSize = 40;
        DailyScene.CheckCalendar += Check;
    }

    void Check(int _start, int _finish, int _chooseday)
    {
        // Cells outside [_start, _finish) are blanks before the 1st or after the month's end, with
        // no stars. Empty text also makes Choose ignore them.
        if (ID < _start || ID >= _finish)
        {
            Content.text = string.Empty;
            foreach (Transform star in Stars)
                star.gameObject.SetActive(false);
            return;
        }
        // Example: _start 10 and ID 27 give day 18. If today is the 15th of the same month number,
        // the text drops to alpha 0.3, which also makes Choose reject the cell.
        if (ID - _start + 1 > System.DateTime.Now.Day && DailyScene.CurrentDT.Month == System.DateTime.Now.Month)
        {
            DateSetting.SetTextA(Content, 0.3f);
        }
        else
        {
            DateSetting.SetTextA(Content, 1f);
        }

        // Example: the first cell at or after _start gets Day 1.
        Day = ID - _start + 1;
        if (Day == _chooseday)
            DailyScene.instance.CheckChooseDay(this);

        CheckStar();

        // Each day cell adds its count on every Check, so the total is the sum over the cells that
        // were refreshed.
        DailyScene.MonthStarCount += StarNum;
    }

    public void CheckStar()
    {
        foreach (Transform star in Stars)
        {
            star.gameObject.SetActive(false);
        }
        // A single space rather than an empty string keeps starred days selectable, because Choose
        // only rejects empty text.
        Content.text = " ";
        // Stars are saved per day under year, month and two-digit day joined together. Unsaved days
        // read 0.
        StarNum = PlayerPrefs.GetInt("DailyStarNum" + DailyScene.CalendarYear.ToString() + DailyScene.CalendarMonth.ToString() + Day.ToString("00"), 0);
        // Counts outside 0–3 show no stars and leave the text as a space.
        switch (StarNum)
        {
            case 0:
                Content.text = Day.ToString();
                break;

            case 1:
                Stars[0].localPosition = Vector3.zero;
                Stars[0].gameObject.SetActive(true);
                break;

            case 2:
                Stars[0].localPosition = new Vector3(-0.1f, 0.05f, 0);
                Stars[0].gameObject.SetActive(true);
                Stars[1].localPosition = new Vector3(0.1f, -0.05f, 0);
                Stars[1].gameObject.SetActive(true);
                break;
            case 3:
                Stars[0].localPosition = new Vector3(-0.15f, 0.1f, 0);
                Stars[0].gameObject.SetActive(true);
                Stars[1].localPosition = Vector3.zero;
                Stars[1].gameObject.SetActive(true);
                Stars[2].localPosition = new Vector3(0.15f, -0.1f, 0);
                Stars[2].gameObject.SetActive(true);
                break;
        }

        // For today's cell, only stars from LastStarNum up to StarNum pop in. Example: with
        // LastStarNum 1 and StarNum 3, Stars[1] and Stars[2] animate with delays of 0.3 s and 0.4
        // s.
        if (DailyScene.CurrentDT.Month == System.DateTime.Now.Month && DailyScene.CurrentDT.Day == Day)
        {
            for (int i = DailyData.LastStarNum; i < DailyScene.StarNum; i++)
            {
                Stars[i].localScale = Vector3.zero;
                Stars[i].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f + i * 0.1f);
            }
        }
    }

    public void Choose()
    {
        // The alpha test is exact, so cells dimmed to 0.3 as future days cannot be chosen.
        if (Content.text == string.Empty || Content.color.a != 1)
            return;
        DailyScene.instance.CheckChooseDay(this);

    }
}
