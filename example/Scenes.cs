using System;
using System.Collections.Generic;
using System.Linq;
using Percent;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as Unity's scene files would hold them: GameObjects, components and inspector values, with
/// blank placeholder art.
/// </summary>
public static class Scenes
{
    public const int Loader = 0, Lobby = 1, InGame = 2;

    private static readonly string[] sounds =
    {
        "player_jump", "player_land", "player_weapon1", "player_weapon2", "tiger", "building_down", "wood_hit1",
        "wood_hit2", "wood_hit3", "wood_break1", "slime_break", "forest_mushroom_hit", "fireworks_ready",
        "fireworks_bomb1", "fireworks_bomb2", "fireworks_bomb3", "fireworks_bomb4", "ui_inapp_buy",
    };

    public static void Register()
    {
        Engine.AddScene(Loader, BuildLoader);
        Engine.AddScene(Lobby, BuildLobby);
        Engine.AddScene(InGame, BuildInGame);
    }

    private static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    private static Sprite Art(string name) => new Sprite { name = name };

    private static void BuildLoader()
    {
        Make("Go").AddComponent<Go>();
        Managers();
    }

    /// <summary>
    /// The managers that live across scenes. The in-game scene holds them too, so that it can be started on its
    /// own; when the loader's are kept, these copies destroy themselves.
    /// </summary>
    private static void Managers()
    {
        // PlayerInfo keeps its object across scenes, and with it the managers under it.
        var managers = Make("Managers");
        managers.AddComponent<PlayerInfo>();
        var language = Add<LanguageManager>("LanguageManager", managers.transform);
        language.defaultLanguage = SystemLanguage.English;
        language.fonts = new[]
        {
            new LanguageManager.Fonts { lang = SystemLanguage.English, font = new Font { name = "latin" } },
            new LanguageManager.Fonts { lang = SystemLanguage.Korean, font = new Font { name = "hangul" } },
        };
        language.words = new[]
        {
            Word("play", "Play", "시작"),
            Word("store", "Store", "상점"),
        };
        var promotion = Add<CrossPromotion>("CrossPromotion", managers.transform);
        Engine.Set(promotion, "promotion", new PromotionData { type = PromotionType.IMAGE });

        var data = Add<DataManager>("DataManager");
        Engine.Set(data, "costumeHeadList", Keys<ECostumeHead>().Select(k => new CostumeHeadData { key = k, head = Art("head_" + k) }).ToList());
        Engine.Set(data, "costumeClothesList", Keys<ECostumeClothes>().Select(k => new CostumeClothesData
        {
            key = k, body = Art("body_" + k), neck = Art("neck_" + k), left_arm = Art("left_arm_" + k),
            left_elbow = Art("left_elbow_" + k), left_hand = Art("left_hand_" + k), right_arm = Art("right_arm_" + k),
            right_elbow = Art("right_elbow_" + k), right_hand = Art("right_hand_" + k),
        }).ToList());
        Engine.Set(data, "costumePantsList", Keys<ECostumePants>().Select(k => new CostumePantsData
        {
            key = k, butt = Art("butt_" + k), left_foot = Art("left_foot_" + k), left_leg2 = Art("left_leg2_" + k),
            left_leg1 = Art("left_leg1_" + k), right_foot = Art("right_foot_" + k), right_leg2 = Art("right_leg2_" + k),
            right_leg1 = Art("right_leg1_" + k),
        }).ToList());
        Engine.Set(data, "costumeHatList", Keys<ECostumeHat>().Select(k => new CostumeHatData { key = k, hat = k == ECostumeHat.None ? null : Art("hat_" + k) }).ToList());
        Engine.Set(data, "costumeShieldList", Keys<ECostumeShield>().Select(k => new CostumeShieldData { key = k, shield = k == ECostumeShield.None ? null : Art("shield_" + k) }).ToList());

        var inventory = Add<InventoryManager>("InventoryManager");
        Engine.Set(inventory, "weaponList", Keys<EObjectClass>().Select(c => new MyWeaponData
        {
            key = (int)c, baseData = new WeaponBaseData { weaponClass = c, isDragon = c == EObjectClass.S },
        }).ToList());

        var audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        Engine.Set(audio.AddComponent<AudioManager>(), "clips", sounds.Select(n => new AudioClip { name = n }).ToList());
        var bgm = Add<BGMManager>("BGMManager");
        var music = Add<AudioSource>("music", bgm.transform);
        music.clip = new AudioClip { name = "bgm_main" };
        music.loop = true;
        Engine.Set(bgm, "bgmSource", music);

        var ads = Make("ADManager");
        Engine.Set(ads.AddComponent<ADManager>(), "googleAnalytics", ads.AddComponent<GoogleAnalyticsV3>());
        var iap = Make("IapManager");
        iap.AddComponent<Percent.Event.PercentTracker>();
        var store = iap.AddComponent<IapManager>();
        store.inapp_no_ads = "no_ads";
        store.inapp_coin_double = "coin_double";
        store.inapp_pack_starter = "pack_starter";
        store.inapp_pack_knight = "pack_knight";
        store.inapp_pack_royal = "pack_royal";
        store.inapp_pack_superroyal = "pack_superroyal";
        store.inapp_diamond_small = "diamond_small";
        store.inapp_diamond_middle = "diamond_middle";
        store.inapp_diamond_large = "diamond_large";
        store.inapp_diamond_large2 = "diamond_large2";
        store.inapp_diamond_large3 = "diamond_large3";
        Add<SocialPlatformManager>("SocialPlatformManager");
        Add<FaceBook>("FaceBook");
    }

    private static IEnumerable<T> Keys<T>() where T : Enum => Enum.GetValues(typeof(T)).Cast<T>();

    private static LanguageManager.Word Word(string id, string english, string korean) => new LanguageManager.Word
    {
        id = id,
        str = new[]
        {
            new LanguageManager.Translated { lang = SystemLanguage.English, str = english },
            new LanguageManager.Translated { lang = SystemLanguage.Korean, str = korean },
        },
    };

    private static void BuildLobby()
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<Percent.View.CanvasScaler>();
        var ui = Make("UIMainManager", canvas.transform).AddComponent<UIMainManager>();
        var play = Add<Button>("PlayButton", canvas.transform);
        play.onClick.AddListener(ui.OnClickPlay);
        Add<Text>("PlayLabel", play.transform).gameObject.AddComponent<Translator>().wordId = "play";
        var loadingBlock = Make("LoadingBlock", canvas.transform);
        loadingBlock.SetActive(false);
        Engine.Set(ui, "loadingBlock", loadingBlock);
        var store = Add<UIStore>("Store", canvas.transform);
        ui.ui_store = store;
        Engine.Set(store, "diamondText", Add<Text>("Diamonds", store.transform));
        foreach (string product in new[] { "noAds", "doubleCoin", "starterPack", "knightPack", "royalPack", "superRoyalPack" })
            Engine.Set(store, product, Make(product, store.transform));
        int[] amounts = { 100, 550, 1200, 2500, 6500, 300, 700, 1500, 4000 };
        string[] fields = { "diamondSmall", "diamondMiddle", "diamondLarge", "diamondLarge2", "diamondLarge3", "starterPackDiamond", "knightPackDiamond", "royalPackDiamond", "superRoyalPackDiamond" };
        for (int i = 0; i < fields.Length; i++) Engine.Set(store, fields[i], amounts[i]);

        Character(Make("Character"));
    }

    /// <summary>The character's body parts in their costume, and its weapon.</summary>
    private static GameObject Character(GameObject body)
    {
        var costume = body.AddComponent<CharacterCostume>();
        foreach (string part in new[] { "hat", "head", "shield", "neck", "body", "leftArm", "leftElbow", "leftHand", "rightArm",
            "rightElbow", "rightHand", "butt", "leftFoot", "leftLeg2", "leftLeg1", "rightFoot", "rightLeg2", "rightLeg1" })
        {
            var sr = Add<SpriteRenderer>(part, body.transform);
            sr.gameObject.AddComponent<CostumePart>();
            Engine.Set(costume, part + "SR", sr);
        }
        var weapon = Engine.Template("Weapon");
        weapon.AddComponent<WeaponBase>();
        weapon.AddComponent<SpriteRenderer>().sprite = Art("weapon");
        Engine.Set(body.AddComponent<CharacterWeapon>(), "weaponObjSrc", weapon);
        return body;
    }

    private static void BuildInGame()
    {
        Managers();
        var rig = Make("CameraRig");
        rig.transform.position = new Vector3(0, 3, -10);
        var camera = Add<Camera>("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        camera.orthographicSize = 8;
        var follow = rig.AddComponent<CameraFollow>();
        follow.isFixedUpdate = true;

        // The ground, its top a little under the standing player's feet (y -3.9), so that a falling player still
        // passes the floor line and lands.
        var ground = Add<BoxCollider2D>("Ground");
        ground.transform.position = new Vector3(0, -4.6f, 0);
        ground.size = new Vector2(20, 1);
        var player = Character(Make("Player"));
        player.transform.position = new Vector3(0, -2.9f, 0);
        follow.targetTrans = player.transform;
        var body = player.AddComponent<Rigidbody2D>();
        body.mass = 100;
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var animator = Add<Animator>("Animator", player.transform);
        Engine.Set(player.AddComponent<Character>(), "jumpParticleSrc", Effect("JumpParticle"));
        player.AddComponent<PlayerController>().jumpMaxGauge = 10;
        var attack = animator.gameObject.AddComponent<HeroAttackSync>();
        foreach (string field in new[] { "attack01Src", "attack02Src", "attack03Src", "attack04Src", "dragonEffect" })
            Engine.Set(attack, field, Effect(field, 1));
        var effects = animator.gameObject.AddComponent<EffectController>();
        foreach (string field in new[] { "idleAttackEffectObj", "attack01EffectObj", "attack02EffectObj", "attack03EffectObj" })
            Engine.Set(effects, field, Effect(field, 1));

        var game = Add<GameManager>("GameManager");
        Engine.Set(game, "diamondParticle", Add<ParticleSystem>("DiamondParticle", game.transform));
        Make("BuildingManager").AddComponent<BuildingManager>();

        var ui = Add<UIGameManager>("UIGameManager");
        Engine.Set(ui, "hearts", Enumerable.Range(1, 3).Select(i => Make("Heart" + i, ui.transform)).ToArray());
        var blood = Add<CanvasGroup>("BloodScreen", ui.transform);
        blood.alpha = 0;
        Engine.Set(ui, "bloodScreen", blood);
        Engine.Set(ui, "diamondText", Add<Text>("Diamonds", ui.transform));
        ui.jumpSlideCustomButton = Add<JumpSlideCustomButton>("JumpSlideButton", ui.transform);
        Engine.Set(ui.jumpSlideCustomButton, "fillImage", Add<Image>("Fill", ui.jumpSlideCustomButton.transform));
        var slide = Add<Button>("SlideButton", ui.jumpSlideCustomButton.transform);
        slide.interactable = false;
        Engine.Set(ui.jumpSlideCustomButton, "slideButton", slide);
        ui.getItemDirectionManager = Add<GetItemDirectionManager>("ItemDirection", ui.transform);
        Engine.Set(ui.getItemDirectionManager, "diamondIconSrc", Effect("DiamondIcon"));
        Engine.Set(ui.getItemDirectionManager, "diamondTarget", Make("DiamondTarget", ui.transform).transform);

        var clouds = Add<Cloud>("Clouds");
        clouds.clouds = Enumerable.Range(0, 3).Select(i => new CloudInfo
        {
            moveSpeed = 0.3f + 0.2f * i,
            myTrans = Make("Cloud" + i, clouds.transform).transform,
        }).ToArray();

        Forest();
    }

    /// <summary>An effect template; an attack's has a hit area that deals damage to buildings.</summary>
    private static GameObject Effect(string name, int damage = 0)
    {
        var effect = Engine.Template(name);
        effect.AddComponent<SpriteRenderer>();
        if (damage == 0) return effect;
        var area = effect.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        area.size = new Vector2(3, 3);
        var hit = effect.AddComponent<AttackHit>();
        Engine.Set(hit, "damage", damage);
        Engine.Set(hit, "lifetime", 0.5f);
        return effect;
    }

    /// <summary>The forest stage with its particle systems and building templates.</summary>
    private static void Forest()
    {
        var stage = Add<StageForestInfo>("StageForest");
        stage.bgColor = new Color(0.55f, 0.8f, 0.95f);
        foreach (string field in new[] { "woodParticle", "woodParticle2", "woodParticle3", "mushroomParticle", "ironMushroomParticle",
            "slimeBigParticle", "slimeSmallParticle", "flowerParticle", "flowerBigParticle", "flowerBossParticle", "vineLeafEffectParticle" })
            Engine.Set(stage, field, Add<ParticleSystem>(field, stage.transform));
        Engine.Set(stage, "woodBuildingSrc", Building<WoodEffect>("WoodBuilding", 3));
        Engine.Set(stage, "wood2BuildingSrc", Building<WoodEffect2>("Wood2Building", 4));
        Engine.Set(stage, "wood3BuildingSrc", Building<WoodEffect3>("Wood3Building", 5));
        Engine.Set(stage, "mushroomSrc", Building<FloorBreakEffect>("Mushroom", 1));
        Engine.Set(stage, "slimeSrc", Building<FloorBreakEffect>("Slime", 2));
        Engine.Set(stage, "flowerSrc", Building<FloorBreakEffect>("Flower", 2));
        Engine.Set(stage, "bossRoseSrc", Building<FloorBreakEffect>("BossRose", 6));
    }

    /// <summary>A building template: a falling body with its floors stacked from the lowest up.</summary>
    private static GameObject Building<TEffect>(string name, int floors) where TEffect : FloorBreakEffect
    {
        var building = Engine.Template(name);
        building.AddComponent<Building>();
        building.AddComponent<Rigidbody2D>();
        var box = building.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3, floors);
        box.offset = new Vector2(0, floors / 2f);
        for (int i = 0; i < floors; i++)
        {
            var floor = Make("Floor" + i, building.transform);
            floor.transform.localPosition = new Vector3(0, i + 0.5f, 0);
            floor.AddComponent<SpriteRenderer>().sprite = Art(name + "_floor");
            floor.AddComponent<Floor>();
            floor.AddComponent<TEffect>();
        }
        return building;
    }
}
