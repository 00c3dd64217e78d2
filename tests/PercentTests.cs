using System.Globalization;
using System.IO;
using Percent;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PercentTests
{
    [Fact]
    public void GoHooksExtraDataToTheLoadThenLoadsScene1()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        var info = PlayerInfo.Instance;
        info.myData.diamond = 7;
        info.SaveData();
        // Zeroing the field in memory means the 7 checked later can only come from reloading the
        // saved data.
        info.myData.diamond = 0;
        // At 1.4 s the data is already reloaded but the loader scene is still active. The next 0.2
        // s, to 1.6 s in total, is what brings the lobby.
        Engine.Seconds(1.4f);
        Assert.Equal((7, Scenes.Loader), (info.myData.diamond, SceneManager.GetActiveScene().buildIndex));
        Engine.Seconds(0.2f);
        Assert.Equal(Scenes.Lobby, SceneManager.GetActiveScene().buildIndex);
    }

    // The loader's backgrounds, for an image and a video, under the promotion that brings an image or fails.
    static (CrossPromotion, RawImage, RawImage) Backgrounds(bool fail = false)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        var promo = Object.FindObjectOfType<CrossPromotion>();
        // Clearing the promotion field before any time passes makes the background load fail.
        if (fail) Engine.Set(promo, "promotion", null);
        Engine.Seconds(0.2f);
        // Passing true includes inactive children, since a background may already be inactive. The
        // first view found is taken as the image and the second as the video.
        var views = promo.GetComponentsInChildren<RawImage>(true);
        return (promo, views[0], views[1]);
    }

    [Fact]
    public void BackgroundsHideAndStopListeningWhenTheLoadFails()
    {
        var (promo, image, video) = Backgrounds(true);
        Assert.False(image.gameObject.activeSelf || video.gameObject.activeSelf);
        // After a failed load, showing must not make the image catch raycasts again.
        promo.show();
        Assert.False(image.raycastTarget);
    }

    [Fact]
    public void BackgroundOfTheLoadedTypeFadesInOnShowAndBackOnHideTheOtherHides()
    {
        var (promo, image, video) = Backgrounds();
        Assert.True(image.gameObject.activeSelf);
        Assert.False(video.gameObject.activeSelf);
        Assert.False(image.raycastTarget);

        promo.show();
        Assert.True(image.raycastTarget);
        Assert.False(video.raycastTarget); // unsubscribed: the show no longer reaches it
        Engine.Seconds(0.5f);
        // The alpha is compared to one decimal place: halfway through a fade of about one second,
        // it is near 0.5.
        Assert.Equal(0.5f, image.color.a, 1);
        Engine.Seconds(0.6f);
        // After 1.1 s in total, the fade has finished at full black.
        Assert.Equal(Color.black, image.color);

        // Hiding stops raycasts at once, then runs the same one-second fade towards clear.
        promo.hide();
        Assert.False(image.raycastTarget);
        Engine.Seconds(0.5f);
        Assert.Equal(0.5f, image.color.a, 1);
        Engine.Seconds(0.6f);
        Assert.Equal(Color.clear, image.color);
        // The colours are swapped back: showing again fades in again.
        promo.show();
        Engine.Seconds(1.1f);
        Assert.Equal(Color.black, image.color);
    }

    [Theory]
    [InlineData(UnityEngine.ScreenOrientation.Portrait, 1242, 2208)]
    [InlineData(UnityEngine.ScreenOrientation.LandscapeRight, 2208, 1242)]
    public void CanvasScalerResolutionFollowsOrientation(UnityEngine.ScreenOrientation orientation, float x, float y)
    {
        Engine.Reset();
        // The orientation is set before `Build` so the scaler reads it when it wakes.
        Screen.orientation = orientation;
        UnityEngine.UI.CanvasScaler scaler = null;
        Engine.Build(() =>
        {
            var canvas = new GameObject("canvas");
            scaler = canvas.AddComponent<UnityEngine.UI.CanvasScaler>();
            canvas.AddComponent<Percent.View.CanvasScaler>();
        });
        // Switching back to portrait before the assert shows the resolution chosen at wake-up is
        // kept. It also leaves later tests in portrait.
        Screen.orientation = UnityEngine.ScreenOrientation.Portrait;
        Assert.Equal(new Vector2(x, y), scaler.referenceResolution);
    }

    [Theory]
    [InlineData("fr-FR", "FR")]
    [InlineData("es-419", "ZZ")]
    public void RegionIsTwoLettersElseZZ(string culture, string region)
    {
        var old = CultureInfo.CurrentCulture;
        // The culture is process-wide, so `finally` restores it even when the assert fails.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try { Assert.Equal(region, Util.getRegion()); }
        finally { CultureInfo.CurrentCulture = old; }
    }

    [Fact]
    public void DeleterClearsPrefsAndImageCache()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("best", 3);
        // The folder and file are created first so the test can show that the deleter removes
        // them.
        string cache = Path.Combine(Application.temporaryCachePath, "images");
        Directory.CreateDirectory(cache);
        File.WriteAllText(Path.Combine(cache, "a.png"), "x");
        Scenes.Register();
        Engine.Build(() =>
        {
            Engine.LoadScene(Scenes.Loader);
            var deleter = Object.FindObjectOfType<Deleter>(); // its flags ticked before it wakes
            deleter.playerPref = deleter.imageCache = true;
        });
        Assert.False(PlayerPrefs.HasKey("best"));
        Assert.False(Directory.Exists(cache));
    }

    [Fact]
    public void TranslatorShowsWordInLanguageElseDefaultWithItsFont()
    {
        Engine.Reset();
        var korean = new Font();
        Text[] labels = new Text[3];
        Engine.Build(() =>
        {
            var lm = new GameObject("lang").AddComponent<LanguageManager>();
            lm.mode = LanguageManager.Mode.MANUAL;
            lm.language = SystemLanguage.Korean;
            lm.defaultLanguage = SystemLanguage.English;
            lm.fonts = new[] {
                new LanguageManager.Fonts { lang = SystemLanguage.English, font = new Font() },
                new LanguageManager.Fonts { lang = SystemLanguage.Korean, font = korean } };
            lm.words = new[] {
                Word("start", (SystemLanguage.English, "Start"), (SystemLanguage.Korean, "시작")),
                Word("quit", (SystemLanguage.English, "Quit")) };
            string[] ids = { "start", "quit", "nope" };
            for (int i = 0; i < 3; i++)
            {
                var go = new GameObject(ids[i]);
                labels[i] = go.AddComponent<Text>();
                go.AddComponent<Translator>().wordId = ids[i];
            }
        });
        Assert.Equal("시작", labels[0].text);
        // "quit" has no Korean entry, so the default language's string is shown.
        Assert.Equal("Quit", labels[1].text);
        // "nope" matches no word, so the label is left empty.
        Assert.Equal("", labels[2].text);
        // The font comes from the language the shown string was found in, here Korean.
        Assert.Same(korean, labels[0].font);
    }

    /// <summary>
    /// Builds a word whose translations follow the given (language, string) pairs in order.
    /// </summary>
    static LanguageManager.Word Word(string id, params (SystemLanguage lang, string str)[] strs)
    {
        var t = new LanguageManager.Translated[strs.Length];
        for (int i = 0; i < strs.Length; i++)
            t[i] = new LanguageManager.Translated { lang = strs[i].lang, str = strs[i].str };
        return new LanguageManager.Word { id = id, str = t };
    }
}
