/*
 * Makes the letters bob in a wave: on enable each starts at local y -0.1 and yoyos to 0 every 0.6
 * s forever, delayed i times time (0.1 s apart by default); on disable their tweens are killed.
 */
using DG.Tweening;
using UnityEngine;

public class FinderAnim : MonoBehaviour
{
    public Transform[] Array_Letter;
    public float time = 0.1f;
    void OnEnable()
    {
        for (int i = 0; i < Array_Letter.Length; i++)
        {
            Array_Letter[i].SetLocalPositionY(-0.1f);
            Array_Letter[i].DOLocalMoveY(0, 0.6f).SetLoops(-1,LoopType.Yoyo).SetDelay(0 + i * time);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < Array_Letter.Length; i++)
        {
            Array_Letter[i].DOKill();
        }
    }
}
