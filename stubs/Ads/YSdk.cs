// Plain stand-ins for the maker's ads, store and analytics SDK (YManager, YFirebase,
// YPurchaseBridge, YSupport). No ad network, store or analytics service is here: each call says
// what was asked on the host's output. The store answers unpaid; only a test's own call to
// YPurchaseBridge.MarkPaid marks a purchase paid.
using System.Collections.Generic;
using UnityEngine;

public static class YManager
{
    public static bool Create() { return true; }

    /// <summary>The store's exit: the app ends.</summary>
    public static void AppTryExit()
    {
        Debug.Log("app: exit requested");
        Application.Quit();
    }

    public static void RateApp() { Debug.Log("app: rate requested"); }

    public static void OpenSite() { Debug.Log("app: site requested"); }
}

public static class YFirebase
{
    public static void Init() { }
}

public static class YSupport
{
    /// <summary>Shown while ads are on (disableads not paid).</summary>
    public static void InterstitialShow()
    {
        if (!YPurchaseBridge.IsPaid(YPurchaseBridge.NonConsumable.disableads)) Debug.Log("ads: interstitial shown");
    }
}

public static class YPurchaseBridge
{
    public enum NonConsumable { disableads }

    static readonly HashSet<NonConsumable> s_paid = new HashSet<NonConsumable>();

    /// <summary>The store tells the no-ads button whether ads are on.</summary>
    public static void Create() { ShowStatus(); }

    public static bool IsPaid(NonConsumable item) { return s_paid.Contains(item); }

    /// <summary>The store answers unpaid.</summary>
    public static void BuyNonConsumable(NonConsumable item)
    {
        Debug.Log("store: " + item + " not paid");
        ShowStatus();
    }

    /// <summary>For a test's own call only: no start, setting or command reaches it.</summary>
    public static void MarkPaid(NonConsumable item)
    {
        s_paid.Add(item);
        ShowStatus();
    }

    static void ShowStatus()
    {
        if (ButtonAdsBuy.mc_this != null) ButtonAdsBuy.mc_this.SetStatusDisplay(!IsPaid(NonConsumable.disableads));
    }
}
