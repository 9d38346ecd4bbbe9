/*
 * One tile of the letter wheel. Pointer down starts a drag, entering other tiles adds them, and
 * moving back onto the second-to-last tile drops the last one. Pointer up checks the word.
 * Selection state is shared through GameScene.List_Btn_Letter, GameScene.CurrentWords and the
 * curve spline, which are kept in the same order. Tiles also answer the recovery, reorder and
 * theme events while enabled.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Letter : MonoBehaviour, ICanvasRaycastFilter, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
    public Text text;
    public Image Img_Latter;
    public ParticleSystem Ef_Star;
    private bool bo_choose;
    private int ConnectIndex;
    public string Content;

    /// <summary>
    /// Raycasts hit this tile only while a game is playing and no reorder is running, so input is
    /// ignored during a shuffle.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return GameScene.Bo_Playing&&!GameScene.Bo_isReorder;
    }

    private bool Bo_Choose
    {
        get { return bo_choose; }
        set
        {
            if (value) // 用户试图选中
            {
                if (!GameScene.List_Btn_Letter.Contains(this)) // 之前尚未选中
                {
                    transform.DOKill();
                    transform.DOScale(Vector3.one*1.13f, 0.2f);
                    GameScene.List_Btn_Letter.Add(this);
                    GameScene.AddCurvySplineSegment(transform.position);
                    GameScene.CurrentWords += Content;
                }
            }
            else // 用户取消选中
            {
                if (GameScene.List_Btn_Letter.Contains(this)) // 之前选中
                {
                    transform.DOKill();
                    transform.localScale = Vector3.one;
                    // The index is read before the tile leaves the list, because list order
                    // matches character order; e.g. list A,B,C with "ABC": deselecting C removes
                    // index 2, leaving "AB".
                    GameScene.CurrentWords = GameScene.CurrentWords.Remove(
                        GameScene.List_Btn_Letter.FindIndex(m => m == this), 1);
                    GameScene.List_Btn_Letter.Remove(this);
                    GameScene.RemoveCurvySplineSegment();
                }
            }
            bo_choose = value;
        }
    }

    private void OnEnable()
    {
        GameScene.GameRecovery += Recovery;
        GameScene.Act_Reorder += Reorder;
        GameManager.CheckTheme += CheckTheme;
        // Pops in from zero to full size with an overshoot each time it is enabled.
        transform.DOScale(Vector3.one,0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack);
    }

    private void OnDisable()
    {
        GameScene.GameRecovery -= Recovery;
        GameScene.Act_Reorder -= Reorder;
        GameManager.CheckTheme -= CheckTheme;
    }

    private void Recovery()
    {
        Ef_Star.Play();
        transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    public void RecoveryImme()
    {
        Destroy(gameObject);
    }

    public void Set(string _c)
    {
        Content = _c;
        CheckTheme();
    }

    private void CheckTheme()
    {
        text.text = Content;
    }

    public void Refresh()
    {
        Bo_Choose = false;
    }

    public void Shake()
    {
        Animation InfoUp = Img_Latter.GetComponent<Animation>();
        if (InfoUp.isPlaying)
            InfoUp.Stop();
        InfoUp.Play();
    }
    private void Reorder()
    {
        // Every tile adds its position when the event fires, before any 0.3 s move to the centre
        // ends, so each draws a distinct slot from the shared pool and the tiles end up shuffled.
        GameScene.List_LetterPos.Add(transform.localPosition);
        transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(() =>
        {
            int t_Index = UnityEngine.Random.Range(0, GameScene.List_LetterPos.Count);
            transform.DOLocalMove(GameScene.List_LetterPos[t_Index], 0.15f).SetEase(Ease.OutQuad);
            GameScene.List_LetterPos.RemoveAt(t_Index);
        });

        float t_z = transform.localEulerAngles.z;
        float t_value = 0;
        // Spins a full -360 degrees from the current angle over 0.8 s, overshooting with OutBack.
        DOTween.To(() => t_value,
            x => t_value = x, 1f,
            0.8f).OnUpdate(() =>
        {
            transform.SetLocalEulerAnglesZ(t_z+ t_value * -360f);
        }).SetEase(Ease.OutBack, 2);
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        GameScene.Bo_ConnectWords = true;
        Bo_Choose = true;
    }

    /// <summary>
    /// Static, so one release blocks drag entry on every tile for 0.12 s.
    /// </summary>
    public static bool Bo_UpCD = false;
    public void OnPointerUp(PointerEventData eventData)
    {
        Bo_UpCD = true;
        GameScene.instance.CheckCurrentWordsImg();
        // After 0.12 s the drag ends and entering tiles selects them again.
        StartCoroutine(MyFunction.DelayDo(() =>
        {
            Bo_UpCD = false;
            GameScene.Bo_ConnectWords = false;
        }, 0.12f));
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (GameScene.Bo_ConnectWords && !Bo_UpCD)
        {
            if (!Bo_Choose)
            {
                Bo_Choose = true;
            }
            else
            {
                // Moving back onto the second-to-last tile deselects the last, e.g. chain A,B,C
                // with the pointer back on B drops C.
                if (GameScene.List_Btn_Letter.FindIndex(w => w == this) == GameScene.List_Btn_Letter.Count - 2)// 划回来
                {
                    GameScene.List_Btn_Letter[GameScene.List_Btn_Letter.Count - 1].Refresh();
                }
            }
        }
    }
}
