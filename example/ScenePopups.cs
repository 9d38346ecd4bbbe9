// The popups of the main scene: shop, package, settings, redeem codes, the gift box spin, the ad
// gold offers, the rating screens and the level designer.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void WirePopups(List<SceneCtrl> screens)
    {
        // Every reward effect makes coins from its coinPrefab and eases them by the coin's MyCurve.
        Extras["RewardEffect.coinPrefab"] = new[] { typeof(MyCurve) };
        // The double offers write their line through the Text on doubleText.
        Extras["FreeGoldTipScene.doubleText"] = new[] { typeof(Text) };
        Extras["ClickGoldTipScene.doubleText"] = new[] { typeof(Text) };

        // The shop's no-ads row and package row, labelled so that the screen shows them.
        var shop = Screen<ShopScene>(screens);
        shop.adObj = Label(shop.transform, "adObj", "去广告");
        shop.PackageObj = Label(shop.transform, "PackageObj", "超值礼包");

        // RateUs finds its star rows and its three boards by name: the empty stars show, the
        // filled ones wait for a choice, the 5-star and feedback boards wait behind the first.
        var rateUs = Screen<RateUsScene>(screens);
        rateUs.starsBGRoot = Row(rateUs.transform, "StarsBG", true);
        rateUs.starsRoot = Row(rateUs.transform, "Stars", false);
        rateUs.o1 = Child(rateUs.transform, "o1", typeof(Image));
        rateUs.o2 = Child(rateUs.transform, "o2", typeof(Image));
        rateUs.o3 = Child(rateUs.transform, "o3", typeof(Image));
        rateUs.o2.SetActive(false);
        rateUs.o3.SetActive(false);

        // The level designer rebuilds each field group's layout through the Images on the group,
        // on its second child and on the board above it; its tip shows through a Text inside.
        var create = Screen<CreateLevelScene>(screens);
        create.Tran_Board = Child(create.transform, "Tran_Board", typeof(Image)).transform;
        create.charaRoot = Group(create.Tran_Board, "charaRoot");
        create.passRoot = Group(create.Tran_Board, "passRoot");
        create.ExtraRoot = Group(create.Tran_Board, "ExtraRoot");
        create.tip = Child(create.transform, "tip", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        Child(create.tip.transform, "Text", typeof(Text));
    }

    static GameObject Row(Transform parent, string name, bool shown)
    {
        var row = Child(parent, name);
        for (int i = 0; i < 5; i++) Child(row.transform, "Star" + i, typeof(Image)).SetActive(shown);
        return row;
    }

    static GameObject Group(Transform parent, string name)
    {
        var group = Child(parent, name, typeof(Image));
        Child(group.transform, "Title", typeof(Image));
        Child(group.transform, "Fields", typeof(Image));
        return group;
    }
}
