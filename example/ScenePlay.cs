// The game screen, the level-complete screen and the tutorial pages of the main scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void WirePlay(List<SceneCtrl> screens)
    {
        var game = Screen<GameScene>(screens);
        var camera = Child(game.transform, "UICam").AddComponent<Camera>();
        game.UICam = camera;

        // Templates: a letter tile, an answer row with its slot.
        var letter = Add<Letter>(Templates, "Letter");
        Extra(letter.Img_Latter.gameObject, typeof(Animation));
        game.Pref_Letter = letter;
        var answer = Child(Templates, "EmptyAnswer", typeof(HorizontalLayoutGroup)).AddComponent<EmptyAnswer>();
        var slot = Child(Templates, "Empty", typeof(Image), typeof(Animation)).AddComponent<Empty>();
        Fill(slot);
        answer.Pref_Empty = slot;
        Fill(answer);
        game.Pref_EA = answer;

        game.AnswerGroup = Child(game.transform, "AnswerGroup").AddComponent<VerticalLayoutGroup>();
        game.HAnswerGroup = Child(game.transform, "HAnswerGroup").AddComponent<HorizontalLayoutGroup>();
        Lengths["GameScene.Array_AnswerGroup"] = 3;
        var connectLetter = Child(Templates, "ConnectLetter", typeof(Image));
        Child(connectLetter.transform, "Text", typeof(Text));
        game.Img_ConnectLetter = connectLetter.GetComponent<Image>();
        Extras["GameScene.Tran_ScoreEffect"] = new[] { typeof(ParticleSystem) };
        Extras["GameScene.ComboAnim"] = new[] { typeof(Animation) };
        Extras["GameScene.TipAnim"] = new[] { typeof(Animation) };

        // The path that a collected extra word flies along.
        var path = Child(game.transform, "curvySpline2");
        game.curvySpline2 = path.AddComponent<CurvySpline>();
        var curve = path.AddComponent<CurvePath>();
        curve.point1 = Child(path.transform, "point1").transform;
        curve.point2 = Child(path.transform, "point2").transform;
        curve.point2.localPosition = new Vector3(2, 5, 0);
        WireSuccess(screens);
    }

    // The chapter gift on the level-complete screen shows as a labelled image.
    static void WireSuccess(List<SceneCtrl> screens)
    {
        var success = Screen<SuccessScene>(screens);
        success.GiftObj = Child(success.transform, "GiftObj", typeof(CanvasGroup), typeof(Image));
        Child(success.GiftObj.transform, "Text", typeof(Text)).GetComponent<Text>().text = "礼物";
    }

    static void Extra(GameObject g, System.Type type)
    {
        if (g.GetComponent(type) == null) g.AddComponent(type);
    }
}
