/*
 * Runs purchases through the example flow, from the loader scene to the lobby's store, with
 * Adunion4Unity.Instance.Complete(id) finishing a payment for a product id. Each test calls Scene,
 * which clears PlayerPrefs, loads the loader and waits 1.6 s for the lobby, then keeps the
 * IapManager, the store UI and the loading block in fields. xUnit makes a new instance for each
 * test, so these fields never carry over between tests. A purchase is checked through the reloaded
 * player data, the store UI, a tracker log line and the purchase sound.
 */
using AdUnion;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IapTests
{
    IapManager iap;
    UIStore store;
    GameObject block;

    // The example from its loader to the lobby (product ids are IapManager's field names less "inapp_"); saved sets
    // the player's data before the lobby opens.
    void Scene(System.Action<PlayerData> saved = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        iap = IapManager.Instance;
        Engine.Set(iap, "m_StoreController", null); // static, so left over from an earlier test
        // This runs before the 1.6 s wait, so the lobby opens on these values.
        saved?.Invoke(PlayerInfo.Instance.myData);
        Engine.Seconds(1.6f);
        store = UIMainManager.Instance.ui_store;
        block = Engine.Get<GameObject>(UIMainManager.Instance, "loadingBlock");
        // Sounds from loading are dropped so each test sees only its own.
        AudioSource.played.Clear();
    }

    [Fact]
    public void LobbyShowsTheSavedStateAndItsPlayButtonLoadsTheInGameScene()
    {
        Scene(data => { data.diamond = 5; data.isRemoveADS = data.isBuyKnightPack = true; });
        // All eleven products are registered with the store controller.
        Assert.Equal(11, Engine.Get<IStoreController>(iap, "m_StoreController").products.all.Length);
        Assert.Equal("5", Engine.Get<Text>(store, "diamondText").text);
        // The owned items, no ads and the knight pack, have their offers hidden, while the others
        // stay offered.
        foreach (var (product, offered) in new[] { ("noAds", false), ("knightPack", false), ("doubleCoin", true), ("starterPack", true) })
            Assert.Equal(offered, Engine.Get<GameObject>(store, product).activeSelf);
        // The lobby's first Button starts play; it moves both the active scene and ADManager's
        // scene index to the in-game scene.
        Object.FindObjectOfType<Button>().onClick.Invoke();
        Assert.Equal(Scenes.InGame, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(Scenes.InGame, Engine.Get<int>(ADManager.Instance, "currentSceneIndex"));
    }

    [Fact]
    public void UnpaidPurchaseGivesNothing()
    {
        Scene();
        // No payment is completed, so the block stays up and no diamond, sound or tracker log
        // follows.
        iap.BuyDiamondSmall();
        Engine.Frames(10);
        Assert.Equal(0, PlayerInfo.Instance.myData.diamond);
        Assert.True(block.activeSelf);
        Assert.DoesNotContain("ui_inapp_buy", AudioSource.played);
        Assert.DoesNotContain(Engine.Logs, l => l.Contains("triggerInAppPurchase"));
    }

    [Theory]
    [InlineData("BuyNoADS", "no_ads", "isRemoveADS", "noAds", 0)]
    [InlineData("BuyCoinDouble", "coin_double", "isDoubleCoin", "doubleCoin", 0)]
    [InlineData("BuyDiamondSmall", "diamond_small", null, null, 100)]
    [InlineData("BuyStarterPack", "pack_starter", "isBuyStarterPack", "starterPack", 300)]
    public void PaidPurchaseGivesItsProduct(string buy, string id, string flag, string hidden, int diamonds)
    {
        Scene();
        // The buy method is called by name through reflection.
        typeof(IapManager).GetMethod(buy).Invoke(iap, null);
        Adunion4Unity.Instance.Complete(id);
        Engine.Frames(2);
        // Fresh data reloaded with LoadExtraData shows that the purchase was saved, not only held
        // in memory.
        PlayerInfo.Instance.myData = new PlayerData();
        PlayerInfo.Instance.LoadExtraData();
        PlayerData saved = PlayerInfo.Instance.myData;
        Assert.Equal(diamonds, saved.diamond);
        if (diamonds > 0) Assert.Equal(diamonds.ToString(), Engine.Get<Text>(store, "diamondText").text);
        if (flag != null) Assert.True((bool)typeof(PlayerData).GetField(flag).GetValue(saved));
        if (hidden != null) Assert.False(Engine.Get<GameObject>(store, hidden).activeSelf);
        // The tracker logs the purchase with its product id.
        Assert.Contains("PercentTracker triggerInAppPurchase " + id, Engine.Logs);
        Assert.Equal(new[] { "ui_inapp_buy" }, AudioSource.played);
        Assert.False(block.activeSelf);
    }

    [Fact]
    public void UnknownProductGivesNothing()
    {
        Scene();
        iap.BuyNoADS();
        // An id that matches no product fails the purchase: nothing is granted, yet the block is
        // hidden.
        Adunion4Unity.Instance.Complete("other");
        Engine.Frames(2);
        Assert.False(PlayerInfo.Instance.myData.isRemoveADS);
        Assert.True(Engine.Get<GameObject>(store, "noAds").activeSelf);
        Assert.Contains("PURCHASE FAILED", Engine.Logs);
        Assert.Empty(AudioSource.played);
        Assert.False(block.activeSelf);
    }

    [Fact]
    public void RestoreShowsAndHidesTheLoadingBlock()
    {
        Scene();
        // The block is still up at 0.9 s and gone by 1.1 s.
        iap.MakeAndroidRestore();
        Engine.Seconds(0.9f);
        Assert.True(block.activeSelf);
        Engine.Seconds(0.2f);
        Assert.False(block.activeSelf);
    }
}
