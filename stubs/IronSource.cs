// Stand-in for the IronSource ads SDK (IronSource.Agent): keeps whether a banner is shown and counts interstitials shown.
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; private set; } = new IronSource();
    static IronSource() { Engine.OnReset += () => Agent = new IronSource(); }

    public bool bannerShown;
    public int interstitialsShown;

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) { bannerShown = true; }
    public void destroyBanner() { bannerShown = false; }
    public void showInterstitial() { interstitialsShown++; }
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { BOTTOM }

public class IronSourceError { }

public class IronSourcePlacement { }
