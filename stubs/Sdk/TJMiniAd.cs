// Stand-in for the publisher SDK's cross-promotion icon (BelviNia.TJAndroid.TJMiniAd: TJMain,
// TJDataItem): an icon is always ready with a blank sprite; showing and opening it are reported
// through Debug.Log.
using UnityEngine;

namespace BelviNia.TJAndroid.TJMiniAd
{
    public class TJDataItem
    {
        public Sprite iconSprite;

        public override string ToString() { return "TJDataItem(blank icon)"; }
    }

    public class TJMain
    {
        public static readonly TJMain Instance = new TJMain();

        TJDataItem icon;

        public bool isIconReady() { return true; }

        public TJDataItem GetIconData()
        {
            if (icon == null) icon = new TJDataItem { iconSprite = new Sprite() };
            return icon;
        }

        public void ShowIconEvent() { Debug.Log("TJMain.ShowIconEvent: icon shown"); }

        public void OpenIconUrl(TJDataItem item) { Debug.Log("TJMain.OpenIconUrl: icon opened"); }
    }
}
