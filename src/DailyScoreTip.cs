/*
 * When enabled, works out how many letters remain by taking ID from the current game's letter
 * count. It shows that many of six letter objects and a points label for that count.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyScoreTip : MonoBehaviour
{
    public int ID;
    public GameObject[] LettersObj;
    public Text Text_Points;

    int LettersCount;

    private void OnEnable()
    {
        LettersCount = GameScene.CurrentGameData.Letters.Length - ID;
        // The loop is fixed at six, so LettersObj needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            LettersObj[i].SetActive(i < LettersCount);
        }

        // Counts outside 2–6 leave the previous label text in place.
        switch (LettersCount)
        {
            case 2:
                Text_Points.text = "+15 Points";
                break;
            case 3:
                Text_Points.text = "+20 Points";
                break;
            case 4:
                Text_Points.text = "+25 Points";
                break;
            case 5:
                Text_Points.text = "+35 Points";
                break;
            case 6:
                Text_Points.text = "+55 Points";
                break;
        }
    }
}
