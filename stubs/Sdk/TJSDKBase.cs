// Stand-in for the publisher SDK's entry object (TJSDKBase) and its rating module's channels
// (BelviNia.Rate.RateApp.Channel): a rating request is reported through Debug.Log.
using UnityEngine;

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public void RateGame(BelviNia.Rate.RateApp.Channel channel)
    {
        Debug.Log("TJSDKBase.RateGame " + channel);
    }

    public override string ToString() { return "TJSDKBase"; }
}

namespace BelviNia.Rate
{
    public static class RateApp
    {
        public enum Channel { taptap, haoyou, baidu, oppo, vivo, lenovo, xiaomi, qihoo, m4399, meizu, huawei, jiuyou }
    }
}
