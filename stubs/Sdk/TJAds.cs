// Stand-in for the publisher SDK's ad service (TJAds) and its kit object (TJ.DevKit.TJDK,
// TJ.DevKit.EventType). No ads are shown: one switch says whether an ad is available, and each
// request is reported through Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TJAds
{
    /// <summary>Whether an ad is available (default yes). Tests and the host may turn it off.</summary>
    public static bool AdAvailable = true;

    public class Param
    {
        /// <summary>Callbacks for the SDK's events.</summary>
        public Dictionary<TJ.DevKit.EventType, Action> cbi = new Dictionary<TJ.DevKit.EventType, Action>();
    }

    public enum Type { banner }

    /// <summary>The ad component carried by TJ.DevKit.TJDK.GO.</summary>
    public class Api : MonoBehaviour
    {
        public bool ADReady(Param param, Type type) { return AdAvailable; }
    }

    public static bool RewardReady(Param param) { return AdAvailable; }

    /// <summary>"Plays" a rewarded ad: raises 发放奖励 when an ad is available, else 没有广告.</summary>
    public static void ShowReward(Param param)
    {
        Debug.Log("TJAds.ShowReward: " + (AdAvailable ? "ad watched" : "no ad"));
        Action callback;
        if (param.cbi.TryGetValue(AdAvailable ? TJ.DevKit.EventType.发放奖励 : TJ.DevKit.EventType.没有广告, out callback))
            callback();
    }

    public static void ShowBanner(Param param) { Debug.Log("TJAds.ShowBanner"); }

    public static void RemoveBanner(Param param) { Debug.Log("TJAds.RemoveBanner"); }
}

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 没有广告 }

    public static class TJDK
    {
        static GameObject go;

        /// <summary>The SDK's object, made on first use, carrying one TJAds.Api.</summary>
        public static GameObject GO
        {
            get
            {
                if (go == null)
                {
                    go = new GameObject("TJDK");
                    go.AddComponent<TJAds.Api>();
                }
                return go;
            }
        }
    }
}
