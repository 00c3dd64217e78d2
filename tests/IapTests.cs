using System.Collections.Generic;
using AdUnion;
using Percent.Event;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class IapTests
{
    IapManager iap;
    UIStore store;
    int on, off;

    // Lobby scene: player data, sounds, the IAP manager (ids are its field names less "inapp_") and the store screen.
    void Scene()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Engine.Build(() =>
        {
            new GameObject("player").AddComponent<PlayerInfo>();
            var sound = new GameObject("audio");
            sound.AddComponent<AudioSource>();
            Engine.Set(sound.AddComponent<AudioManager>(), "clips", new List<AudioClip> { new AudioClip { name = "ui_inapp_buy" } });
            var go = new GameObject("iap");
            go.AddComponent<PercentTracker>();
            iap = go.AddComponent<IapManager>();
            foreach (var f in typeof(IapManager).GetFields())
                if (f.Name.StartsWith("inapp_")) f.SetValue(iap, f.Name.Substring(6));
            store = new GameObject("store").AddComponent<UIStore>();
            Engine.Set(store, "diamondText", new GameObject("diamonds").AddComponent<Text>());
            foreach (var n in new[] { "noAds", "doubleCoin", "starterPack", "knightPack", "royalPack", "superRoyalPack" })
                Engine.Set(store, n, new GameObject(n));
            Engine.Set(store, "diamondSmall", 100);
            Engine.Set(store, "starterPackDiamond", 500);
            new GameObject("main").AddComponent<UIMainManager>().ui_store = store;
        });
        iap.loadingBlockOn = () => on++;
        iap.loadingBlockOff = () => off++;
        Engine.Set(iap, "m_StoreController", null); // static, so left over from an earlier test
        Engine.Frames(1);
    }

    [Fact]
    public void StoreInitialises()
    {
        Scene();
        Assert.Null(Engine.Get<IStoreController>(iap, "m_StoreController"));
        Engine.Frames(1);
        Product[] products = Engine.Get<IStoreController>(iap, "m_StoreController").products.all;
        Assert.Equal(11, products.Length);
        Assert.Contains(products, p => p.definition.id == "no_ads" && p.definition.type == ProductType.NonConsumable);
        Assert.Contains(products, p => p.definition.id == "pack_starter" && p.definition.type == ProductType.Consumable);
        Assert.All(products, p => Assert.Null(p.receipt));
    }

    [Fact]
    public void UnpaidPurchaseGivesNothing()
    {
        Scene();
        iap.BuyDiamondSmall();
        Engine.Frames(10);
        Assert.Equal(0, PlayerInfo.Instance.myData.diamond);
        Assert.Equal((1, 0), (on, off));
        Assert.Empty(AudioSource.played);
        Assert.DoesNotContain(Engine.Logs, l => l.Contains("triggerInAppPurchase"));
    }

    [Theory]
    [InlineData("BuyNoADS", "no_ads", "isRemoveADS", "noAds", 0)]
    [InlineData("BuyCoinDouble", "coin_double", "isDoubleCoin", "doubleCoin", 0)]
    [InlineData("BuyDiamondSmall", "diamond_small", null, null, 100)]
    [InlineData("BuyStarterPack", "pack_starter", "isBuyStarterPack", "starterPack", 500)]
    public void PaidPurchaseGivesItsProduct(string buy, string id, string flag, string hidden, int diamonds)
    {
        Scene();
        typeof(IapManager).GetMethod(buy).Invoke(iap, null);
        Adunion4Unity.Instance.Complete(id);
        Engine.Frames(2);
        PlayerInfo.Instance.myData = new PlayerData();
        PlayerInfo.Instance.LoadExtraData();
        PlayerData saved = PlayerInfo.Instance.myData;
        Assert.Equal(diamonds, saved.diamond);
        if (diamonds > 0) Assert.Equal(diamonds.ToString(), Engine.Get<Text>(store, "diamondText").text);
        if (flag != null) Assert.True((bool)typeof(PlayerData).GetField(flag).GetValue(saved));
        if (hidden != null) Assert.False(Engine.Get<GameObject>(store, hidden).activeSelf);
        Assert.Contains("PercentTracker triggerInAppPurchase " + id, Engine.Logs);
        Assert.Equal(new[] { "ui_inapp_buy" }, AudioSource.played);
        Assert.Equal((1, 1), (on, off));
    }

    [Fact]
    public void UnknownProductGivesNothing()
    {
        Scene();
        iap.BuyNoADS();
        Adunion4Unity.Instance.Complete("other");
        Engine.Frames(2);
        Assert.False(PlayerInfo.Instance.myData.isRemoveADS);
        Assert.True(Engine.Get<GameObject>(store, "noAds").activeSelf);
        Assert.Contains("PURCHASE FAILED", Engine.Logs);
        Assert.Empty(AudioSource.played);
        Assert.Equal((1, 1), (on, off));
    }

    [Fact]
    public void RestoreShowsAndHidesTheLoadingBlock()
    {
        Scene();
        iap.MakeAndroidRestore();
        Engine.Seconds(0.9f);
        Assert.Equal((1, 0), (on, off));
        Engine.Seconds(0.2f);
        Assert.Equal((1, 1), (on, off));
    }
}
