using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ManagersTests
{
    static List<string> Played => AudioSource.played;
    static int Count(string name) => Engine.Live().Count(g => g.name == name);

    // The in-game scene; weapons: 0 class A, 1 class S dragon.
    static Character Player(float y, int weaponKey = 0)
    {
        Engine.Reset();
        Character c = null;
        Engine.Build(() =>
        {
            var audio = new GameObject("audio");
            audio.AddComponent<AudioSource>();
            var names = "player_jump player_land player_weapon1 player_weapon2 tiger";
            Engine.Set(audio.AddComponent<AudioManager>(), "clips", names.Split(' ').Select(n => new AudioClip { name = n }).ToList());
            var inv = new GameObject("inventory").AddComponent<InventoryManager>();
            inv.myData.selectWeaponKey = weaponKey;
            Engine.Set(inv, "weaponList", new List<MyWeaponData> {
                new MyWeaponData { key = 0, baseData = new WeaponBaseData { weaponClass = EObjectClass.A } },
                new MyWeaponData { key = 1, baseData = new WeaponBaseData { weaponClass = EObjectClass.S, isDragon = true } } });
            var p = new GameObject("player");
            p.transform.position = new Vector3(0, y, 0);
            p.AddComponent<Rigidbody2D>();
            p.AddComponent<BoxCollider2D>();
            var body = new GameObject("body");
            body.transform.SetParent(p.transform);
            body.AddComponent<Animator>();
            c = p.AddComponent<Character>();
            Engine.Set(c, "jumpParticleSrc", Engine.Template("dust"));
            p.AddComponent<PlayerController>().jumpMaxGauge = 2;
            Engine.Set(body.AddComponent<CharacterWeapon>(), "weaponObjSrc", Engine.Template("axe").AddComponent<WeaponBase>().gameObject);
            var sync = body.AddComponent<HeroAttackSync>();
            Engine.Set(sync, "attack02Src", Engine.Template("slash"));
            Engine.Set(sync, "dragonEffect", Engine.Template("dragon"));
            var rig = new GameObject("rig");
            new GameObject("camera").AddComponent<Camera>().transform.SetParent(rig.transform);
            var follow = rig.AddComponent<CameraFollow>();
            follow.targetTrans = p.transform;
            follow.isFixedUpdate = true;
            new GameObject("game").AddComponent<GameManager>();
            var ui = new GameObject("ui").AddComponent<UIGameManager>();
            Engine.Set(ui, "hearts", "h1 h2 h3".Split(' ').Select(n => new GameObject(n)).ToArray());
            Engine.Set(ui, "bloodScreen", new GameObject("blood").AddComponent<CanvasGroup>());
            var slide = ui.jumpSlideCustomButton = new GameObject("slide").AddComponent<JumpSlideCustomButton>();
            Engine.Set(slide, "fillImage", slide.gameObject.AddComponent<Image>());
            Engine.Set(slide, "slideButton", slide.gameObject.AddComponent<Button>());
            slide.GetComponent<Button>().interactable = false;
        });
        return c;
    }

    [Fact]
    public void JumpGaugeSlideAndLanding()
    {
        var c = Player(-3f);
        c.jumpForcePower = 5;
        Engine.Frames(1);
        Assert.Equal(-2.9f, c.transform.position.y, 3);
        Assert.Empty(Played); // the landing at spawn
        var fill = UIGameManager.Instance.jumpSlideCustomButton.GetComponent<Image>();
        var slide = fill.GetComponent<Button>();
        c.Jump();
        Assert.Equal(new[] { "player_jump" }, Played);
        Assert.Equal((0.5f, false, 2), (fill.fillAmount, slide.interactable, Count("dust(Clone)")));
        Engine.Seconds(1.5f);
        Assert.Equal((false, "player_land"), (c.isJump, Played.Last()));
        c.Jump();
        Assert.Equal((1f, true), (fill.fillAmount, slide.interactable));
        Engine.Seconds(1.5f);
        Assert.Equal(4, Played.Count);
    }

    [Fact]
    public void ShieldAndDownBounce()
    {
        var c = Player(40f);
        var anim = c.GetComponentInChildren<Animator>();
        c.ShieldOn();
        bool on = anim.GetBool("Shield");
        c.ShieldOff();
        Assert.Equal((true, false), (on, anim.GetBool("Shield")));
        Engine.Seconds(1f);
        Assert.InRange(c.rigidbody2D.velocity.y, -5.3f, -4.9f);
        c.DownBounce();
        Engine.Frames(1);
        Assert.True(c.rigidbody2D.velocity.y < -400);
        Engine.Frames(10);
        Assert.False(c.isShieldSuccess); // the landing ends it
    }

    [Fact]
    public void CollisionCopiesHeavierGravityThenResets()
    {
        var c = Player(-3f);
        c.jumpForcePower = 15;
        Engine.Build(() =>
        {
            var body = new GameObject("building").AddComponent<Rigidbody2D>();
            body.transform.position = new Vector3(0, 3, 0);
            body.gameObject.AddComponent<BoxCollider2D>();
            body.isKinematic = true;
            body.gravityScale = 0.8f;
        });
        Engine.Frames(1);
        c.Jump();
        Engine.Seconds(0.5f);
        Assert.Equal(0.8f, c.rigidbody2D.gravityScale);
        Engine.Seconds(0.8f);
        Assert.Equal((true, 1f), (c.isJump, c.rigidbody2D.gravityScale)); // in the air
    }

    [Fact]
    public void AttackEffectsByWeaponClassAndDragonModeSetOnEnable()
    {
        var c = Player(-3f, 1);
        var hero = c.GetComponentInChildren<HeroAttackSync>();
        Engine.Frames(2);
        Assert.Same(hero.transform, PlayerController.Instance.myWeapon.transform.parent);
        c.Attack();
        Assert.Contains(Played.Single(), new[] { "player_weapon1", "player_weapon2" });
        Vector3 start = CameraFollow.Instance.transform.localPosition;
        hero.AttackEffect02();
        Engine.Frames(1);
        Assert.Equal(Vector3.one * 1.8f, hero.transform.Find("slash(Clone)").localScale); // class S
        Assert.Equal((1, "tiger"), (Count("dragon(Clone)"), Played.Last()));
        Assert.NotEqual(start, CameraFollow.Instance.transform.localPosition);
        InventoryManager.Instance.myData.selectWeaponKey = 0; // no dragon
        hero.gameObject.SetActive(false);
        hero.gameObject.SetActive(true);
        hero.AttackEffect02();
        Assert.Equal((0, 1, 2), (PlayerController.Instance.myWeapon.weaponData.key, Count("dragon(Clone)"), Played.Count));
    }

    [Fact]
    public void FireworksLaunchAndBurstWithSounds()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        Engine.Seconds(1.6f); // the lobby loads at 1.5 s
        Assert.Equal(new[] { "fireworks_ready" }, Played);
        Engine.Seconds(0.6f);
        Assert.Matches("^fireworks_bomb[1-4]$", Played[1]);
        Engine.Seconds(1.1f);
        Assert.True(Played.Count(n => n == "fireworks_ready") >= 2);
    }

    // Entries for keys 0, 1..., with every sprite of an entry the same.
    static List<T> Table<T>(params Sprite[] sprites) where T : new() => sprites.Select((s, i) =>
    {
        var d = new T();
        foreach (var f in typeof(T).GetFields()) f.SetValue(d, f.Name == "key" ? Enum.ToObject(f.FieldType, i) : s);
        return d;
    }).ToList();

    [Fact]
    public void CostumeSavedAndPreviewHatHiddenShieldKept()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Sprite basic = new Sprite(), knight = new Sprite();
        CharacterCostume cc = null;
        var parts = typeof(CharacterCostume).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(SpriteRenderer));
        Engine.Build(() =>
        {
            var saved = new GameObject("info").AddComponent<PlayerInfo>().myData; // all Knight
            foreach (var f in typeof(PlayerData).GetFields().Where(f => f.FieldType.IsEnum)) f.SetValue(saved, Enum.ToObject(f.FieldType, 1));
            var dm = new GameObject("data").AddComponent<DataManager>();
            Engine.Set(dm, "costumeHeadList", Table<CostumeHeadData>(basic, knight));
            Engine.Set(dm, "costumeClothesList", Table<CostumeClothesData>(basic, knight));
            Engine.Set(dm, "costumePantsList", Table<CostumePantsData>(basic, knight));
            Engine.Set(dm, "costumeHatList", Table<CostumeHatData>(null, knight));
            Engine.Set(dm, "costumeShieldList", Table<CostumeShieldData>(null, knight));
            cc = new GameObject("character").AddComponent<CharacterCostume>();
            foreach (var f in parts) f.SetValue(cc, new GameObject(f.Name).AddComponent<SpriteRenderer>());
        });
        SpriteRenderer Part(string n) => Engine.Get<SpriteRenderer>(cc, n);
        Assert.All(parts, f => Assert.Same(knight, Part(f.Name).sprite));
        cc.HeadRefresh(ECostumeHead.Basic);
        cc.PantsRefresh(ECostumePants.Basic);
        cc.HatRefresh(ECostumeHat.None);
        cc.ShieldRefresh(ECostumeShield.None);
        Assert.Equal((basic, basic, knight, knight), (Part("headSR").sprite, Part("rightLeg1SR").sprite, Part("bodySR").sprite, Part("shieldSR").sprite));
        Assert.False(Part("hatSR").gameObject.activeSelf);
    }

    [Fact]
    public void GhostOffStopsTheAxeTrail()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.InGame);
        Engine.Frames(10);
        var first = Engine.Live().First(g => g.name == "Ghost").GetComponent<SpriteRenderer>();
        Assert.True(Count("Ghost") >= 2 && first.color.a < 1); // fading copies
        UnityEngine.Object.FindObjectOfType<AxeGhostTemp>().GhostOff();
        Engine.Seconds(0.4f);
        Assert.Equal(0, Count("Ghost"));
    }
}
