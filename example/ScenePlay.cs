// The game screen and the level-complete screen of the main scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void WirePlay(List<SceneCtrl> screens)
    {
        var game = Screen<GameScene>(screens);
        game.UICam = Child(game.transform, "UICam").AddComponent<Camera>();

        // Templates: a letter tile, an answer row with its slot, a letter of the connected word, the
        // daily score effect.
        var letter = Add<Letter>(Templates, "Letter");
        letter.Img_Latter.gameObject.AddComponent<Animation>();
        game.Pref_Letter = letter;
        var answer = Child(Templates, "EmptyAnswer", typeof(HorizontalLayoutGroup)).AddComponent<EmptyAnswer>();
        var slot = Child(Templates, "Empty", typeof(Image), typeof(Animation)).AddComponent<Empty>();
        Fill(slot);
        // The slot's letter image starts hidden, as in the prefab: ShowTip reads an enabled one as shown.
        slot.Img_Word.enabled = false;
        answer.Pref_Empty = slot;
        Fill(answer);
        game.Pref_EA = answer;
        var connectLetter = Child(Templates, "ConnectLetter", typeof(Image));
        Child(connectLetter.transform, "Text", typeof(Text));
        game.Img_ConnectLetter = connectLetter.GetComponent<Image>();

        game.AnswerGroup = Child(game.transform, "AnswerGroup").AddComponent<VerticalLayoutGroup>();
        game.HAnswerGroup = Child(game.transform, "HAnswerGroup").AddComponent<HorizontalLayoutGroup>();
        game.Tran_ScoreEffect = Child(Templates, "ScoreEffect", typeof(ParticleSystem)).transform;

        // The path that a collected extra word flies along.
        var path = Child(game.transform, "curvySpline2");
        game.curvySpline2 = path.AddComponent<CurvySpline>();
        var curve = path.AddComponent<CurvePath>();
        curve.point1 = Child(path.transform, "point1").transform;
        curve.point2 = Child(path.transform, "point2").transform;
        curve.point2.localPosition = new Vector3(2, 5, 0);

        // The chapter gift on the level-complete screen shows as a labelled image.
        Screen<SuccessScene>(screens).GiftObj = Label(Screen<SuccessScene>(screens).transform, "GiftObj", "礼物");
    }
}
