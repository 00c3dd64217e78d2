/*
 * Builds the game's three scenes from code as trees of objects, components and field values. It
 * registers a builder for each scene with Engine under that scene's build index. Register stores
 * the stage name first, and the in-game builder reads it when Stages decides which stage object
 * stays active. The loader and in-game scenes both call Managers, so either can be the first scene
 * started; the lobby holds the menu, the store and a character. Private serialized fields are
 * handed their values through Engine.Set by field name, and the placeholder art is sprites that
 * carry only a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Percent;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as Unity's scene files would hold them: GameObjects, components and inspector values, with
/// blank placeholder art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build indices the builders are registered under; Program starts Loader when it gets no scene
    /// argument.
    /// </summary>
    public const int Loader = 0, Lobby = 1, InGame = 2;

    /// <summary>
    /// Names of the sound effects handed to AudioManager as its clips; PlaySFX finds a clip by this
    /// name, and for any other name it only logs.
    /// </summary>
    private static readonly string[] sounds =
    {
        "player_jump", "player_land", "player_weapon1", "player_weapon2", "tiger", "building_down", "wood_hit1",
        "wood_hit2", "wood_hit3", "wood_break1", "slime_break", "forest_mushroom_hit", "fireworks_ready",
        "fireworks_bomb1", "fireworks_bomb2", "fireworks_bomb3", "fireworks_bomb4", "ui_inapp_buy",
    };

    /// <summary>
    /// Stage name from Register; Stages keeps active only the stage whose name equals it, so a name
    /// matching none leaves every stage object inactive.
    /// </summary>
    private static string stage;

    /// <summary>Registers the scenes; the in-game scene holds the named stage active.</summary>
    public static void Register(string stage = "forest")
    {
        // Stored before the scenes are added, because BuildInGame reads it only when its builder
        // runs.
        Scenes.stage = stage;
        Engine.AddScene(Loader, BuildLoader);
        Engine.AddScene(Lobby, BuildLobby);
        Engine.AddScene(InGame, BuildInGame);
    }

    /// <summary>
    /// Creates a named object, optionally as a child; SetParent with false keeps the local
    /// transform, so positions set afterwards are relative to the parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Makes the object and returns only the new component; callers reach the object through its
    /// gameObject.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Placeholder art: an empty sprite that carries only a name, such as head_Knight, so entries
    /// looked up by costume key can be told apart.
    /// </summary>
    private static Sprite Art(string name) => new Sprite { name = name };

    private static void BuildLoader()
    {
        Add<Deleter>("Deleter"); // its flags off: it clears nothing
        Make("Go").AddComponent<Go>();
        // Must come before the canvas below: FindObjectOfType finds the CrossPromotion that
        // Managers creates, and the canvas is parented under it.
        Managers();
        // The cross-promotion's canvas: a background for each promotion type; the load keeps the one it brings.
        var canvas = Make("Canvas", UnityEngine.Object.FindObjectOfType<CrossPromotion>().transform);
        // One background per PromotionType value, each with a clear-to-black color tween and a
        // BackgroundView tagged with that type.
        foreach (PromotionType type in Keys<PromotionType>())
        {
            var background = Add<RawImage>("Background" + type, canvas.transform);
            var fade = background.gameObject.AddComponent<Percent.Tween.ColorTween>();
            fade.fromColor = Color.clear;
            fade.toColor = Color.black;
            background.gameObject.AddComponent<Percent.View.BackgroundView>().type = type;
        }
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
        // Fonts and words cover English and Korean, with English as the default language.
        var language = Add<LanguageManager>("LanguageManager", managers.transform);
        language.defaultLanguage = SystemLanguage.English;
        language.fonts = new[]
        {
            new LanguageManager.Fonts { lang = SystemLanguage.English, font = new Font { name = "latin" } },
            new LanguageManager.Fonts { lang = SystemLanguage.Korean, font = new Font { name = "hangul" } },
        };
        // Each word id carries its English and Korean text; the lobby's play label asks for the id
        // play.
        language.words = new[]
        {
            Word("play", "Play", "시작"),
            Word("store", "Store", "상점"),
        };
        var promotion = Add<CrossPromotion>("CrossPromotion", managers.transform);
        Engine.Set(promotion, "promotion", new PromotionData { type = PromotionType.IMAGE });

        // DataManager and AudioManager make the first instance to wake persistent in Awake and
        // destroy any later copy, which is how the in-game scene's duplicates go away.
        var data = Add<DataManager>("DataManager");
        // One entry per enum value, keyed by it, with sprites named after the body part and the
        // key; DataManager's getters return the entry whose key matches.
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
        // For hat and shield, None maps to a null sprite and Knight gets art.
        Engine.Set(data, "costumeHatList", Keys<ECostumeHat>().Select(k => new CostumeHatData { key = k, hat = k == ECostumeHat.None ? null : Art("hat_" + k) }).ToList());
        Engine.Set(data, "costumeShieldList", Keys<ECostumeShield>().Select(k => new CostumeShieldData { key = k, shield = k == ECostumeShield.None ? null : Art("shield_" + k) }).ToList());

        var inventory = Add<InventoryManager>("InventoryManager");
        // One weapon per EObjectClass value, its key the value as an integer; only class S is
        // marked as the dragon.
        Engine.Set(inventory, "weaponList", Keys<EObjectClass>().Select(c => new MyWeaponData
        {
            key = (int)c, baseData = new WeaponBaseData { weaponClass = c, isDragon = c == EObjectClass.S },
        }).ToList());

        var audio = Make("AudioManager");
        // Added before AudioManager on the same object, because AudioManager's Awake takes its
        // AudioSource with GetComponent.
        audio.AddComponent<AudioSource>();
        Engine.Set(audio.AddComponent<AudioManager>(), "clips", sounds.Select(n => new AudioClip { name = n }).ToList());
        var bgm = Add<BGMManager>("BGMManager");
        // The music plays from a child source that loops bgm_main; BGMManager's masterVolume reads
        // and writes this source's volume.
        var music = Add<AudioSource>("music", bgm.transform);
        music.clip = new AudioClip { name = "bgm_main" };
        music.loop = true;
        Engine.Set(bgm, "bgmSource", music);

        var ads = Make("ADManager");
        // ADManager and the analytics component share one object, and the field is given that
        // component.
        Engine.Set(ads.AddComponent<ADManager>(), "googleAnalytics", ads.AddComponent<GoogleAnalyticsV3>());
        var iap = Make("IapManager");
        iap.AddComponent<Percent.Event.PercentTracker>();
        var store = iap.AddComponent<IapManager>();
        // Product ids for the store's purchases, one per public field.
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

    /// <summary>
    /// Every value of the enum in declaration order; Keys&lt;ECostumeHat&gt;() yields None, then
    /// Knight.
    /// </summary>
    private static IEnumerable<T> Keys<T>() where T : Enum => Enum.GetValues(typeof(T)).Cast<T>();

    /// <summary>
    /// A word entry that holds the English and Korean text for one id.
    /// </summary>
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
        // Pressing Play calls UIMainManager.OnClickPlay; that manager is given the loading block
        // and the store below.
        play.onClick.AddListener(ui.OnClickPlay);
        Add<Text>("PlayLabel", play.transform).gameObject.AddComponent<Translator>().wordId = "play";
        var loadingBlock = Make("LoadingBlock", canvas.transform);
        // Starts hidden.
        loadingBlock.SetActive(false);
        Engine.Set(ui, "loadingBlock", loadingBlock);
        var store = Add<UIStore>("Store", canvas.transform);
        ui.ui_store = store;
        Engine.Set(store, "diamondText", Add<Text>("Diamonds", store.transform));
        // Each product gets an object under the store, handed to the store field of the same name.
        foreach (string product in new[] { "noAds", "doubleCoin", "starterPack", "knightPack", "royalPack", "superRoyalPack" })
            Engine.Set(store, product, Make(product, store.transform));
        // Amounts go to fields by index, so both arrays must keep the same length and order:
        // diamondSmall gets 100, diamondLarge3 gets 6500, superRoyalPackDiamond gets 4000.
        int[] amounts = { 100, 550, 1200, 2500, 6500, 300, 700, 1500, 4000 };
        string[] fields = { "diamondSmall", "diamondMiddle", "diamondLarge", "diamondLarge2", "diamondLarge3", "starterPackDiamond", "knightPackDiamond", "royalPackDiamond", "superRoyalPackDiamond" };
        for (int i = 0; i < fields.Length; i++) Engine.Set(store, fields[i], amounts[i]);

        // The lobby's character carries the costume and the weapon, but not the Character
        // component or the Rigidbody2D that the in-game player adds.
        Character(Make("Character"));

        var fireworks = Add<ParticleSystem>("Fireworks");
        var main = fireworks.main;
        main.startLifetime = 0.6f; // under the shortest launch interval, 0.7 s: one rocket at a time
        fireworks.gameObject.AddComponent<ParticleCollisionTest>();
    }

    /// <summary>The character's body parts in their costume, and its weapon.</summary>
    private static GameObject Character(GameObject body)
    {
        var costume = body.AddComponent<CharacterCostume>();
        // Each part becomes a SpriteRenderer child with a CostumePart, handed to the costume field
        // named after the part plus SR: hat goes to hatSR, leftLeg2 to leftLeg2SR.
        foreach (string part in new[] { "hat", "head", "shield", "neck", "body", "leftArm", "leftElbow", "leftHand", "rightArm",
            "rightElbow", "rightHand", "butt", "leftFoot", "leftLeg2", "leftLeg1", "rightFoot", "rightLeg2", "rightLeg1" })
        {
            var sr = Add<SpriteRenderer>(part, body.transform);
            sr.gameObject.AddComponent<CostumePart>();
            Engine.Set(costume, part + "SR", sr);
        }
        // The weapon is an Engine template that CharacterWeapon gets as weaponObjSrc; its
        // GhostSprites is enabled and handed to AxeGhostTemp.
        var weapon = Engine.Template("Weapon");
        weapon.AddComponent<WeaponBase>();
        weapon.AddComponent<SpriteRenderer>().sprite = Art("weapon");
        var ghost = weapon.AddComponent<GhostSprites>();
        ghost.isEnable = true;
        Engine.Set(weapon.AddComponent<AxeGhostTemp>(), "ghostSprite", ghost);
        Engine.Set(body.AddComponent<CharacterWeapon>(), "weaponObjSrc", weapon);
        // Returned so the in-game scene can add the player's physics and controls to the same
        // object.
        return body;
    }

    private static void BuildInGame()
    {
        Managers();
        var rig = Make("CameraRig");
        // The camera is a child at the rig's origin, so it sits at y 3; an orthographic size of 8
        // shows 16 units of height, from y -5 to 11.
        rig.transform.position = new Vector3(0, 3, -10);
        var camera = Add<Camera>("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        camera.orthographicSize = 8;
        var follow = rig.AddComponent<CameraFollow>();
        // CameraFollow sits on the rig, not on the camera, and is given the player as its target
        // below.
        follow.isFixedUpdate = true;

        // The ground, its top half a unit under the standing player's feet (y -3.9): layers are not modelled, so a
        // falling player, even one a shield's bounce hurls down, passes the floor line and lands before meeting it.
        var ground = Add<BoxCollider2D>("Ground");
        // A 20 by 1 box centered at y -4.9 has its top at -4.4.
        ground.transform.position = new Vector3(0, -4.9f, 0);
        ground.size = new Vector2(20, 1);
        var player = Character(Make("Player"));
        // With its 2-unit-tall box centered here, the player's feet are at -2.9 - 1 = -3.9.
        player.transform.position = new Vector3(0, -2.9f, 0);
        follow.targetTrans = player.transform;
        var body = player.AddComponent<Rigidbody2D>();
        body.mass = 100;
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var animator = Add<Animator>("Animator", player.transform);
        // Character gets a jump particle template; Effect with no damage gives it a sprite only.
        Engine.Set(player.AddComponent<Character>(), "jumpParticleSrc", Effect("JumpParticle"));
        player.AddComponent<PlayerController>().jumpMaxGauge = 10;
        // The attack and effect templates sit on the Animator child; each is an Effect of damage
        // 1, so each hit takes one point off a building's lowest floor.
        var attack = animator.gameObject.AddComponent<HeroAttackSync>();
        foreach (string field in new[] { "attack01Src", "attack02Src", "attack03Src", "attack04Src", "dragonEffect" })
            Engine.Set(attack, field, Effect(field, 1));
        var effects = animator.gameObject.AddComponent<EffectController>();
        foreach (string field in new[] { "idleAttackEffectObj", "attack01EffectObj", "attack02EffectObj", "attack03EffectObj" })
            Engine.Set(effects, field, Effect(field, 1));

        var game = Add<GameManager>("GameManager");
        // GameManager gets its own child particle system for diamonds.
        Engine.Set(game, "diamondParticle", Add<ParticleSystem>("DiamondParticle", game.transform));
        Make("BuildingManager").AddComponent<BuildingManager>();

        var ui = Add<UIGameManager>("UIGameManager");
        // Three heart objects, Heart1 to Heart3.
        Engine.Set(ui, "hearts", Enumerable.Range(1, 3).Select(i => Make("Heart" + i, ui.transform)).ToArray());
        var blood = Add<CanvasGroup>("BloodScreen", ui.transform);
        // The blood screen starts invisible at alpha 0.
        blood.alpha = 0;
        Engine.Set(ui, "bloodScreen", blood);
        Engine.Set(ui, "diamondText", Add<Text>("Diamonds", ui.transform));
        ui.jumpSlideCustomButton = Add<JumpSlideCustomButton>("JumpSlideButton", ui.transform);
        var fill = Add<Image>("Fill", ui.jumpSlideCustomButton.transform);
        // The jump gauge fill starts empty, and the slide button starts off.
        fill.fillAmount = 0;
        Engine.Set(ui.jumpSlideCustomButton, "fillImage", fill);
        var slide = Add<Button>("SlideButton", ui.jumpSlideCustomButton.transform);
        slide.interactable = false;
        Engine.Set(ui.jumpSlideCustomButton, "slideButton", slide);
        ui.getItemDirectionManager = Add<GetItemDirectionManager>("ItemDirection", ui.transform);
        // The item direction gets a diamond icon template and a target transform under the UI.
        Engine.Set(ui.getItemDirectionManager, "diamondIconSrc", Effect("DiamondIcon"));
        Engine.Set(ui.getItemDirectionManager, "diamondTarget", Make("DiamondTarget", ui.transform).transform);

        var clouds = Add<Cloud>("Clouds");
        // Three clouds at speeds 0.3, 0.5 and 0.7 (0.3 + 0.2 × i), each with its own child
        // transform.
        clouds.clouds = Enumerable.Range(0, 3).Select(i => new CloudInfo
        {
            moveSpeed = 0.3f + 0.2f * i,
            myTrans = Make("Cloud" + i, clouds.transform).transform,
        }).ToArray();

        // Builds all five stage objects with their building templates; only the stage named by
        // Register stays active.
        Stages();
        var panel = Make("TutorialComplete", ui.transform);
        var tutorial = panel.AddComponent<TutorialIngameComplete>();
        Engine.Set(tutorial, "canvasGroup", panel.AddComponent<CanvasGroup>());
        Engine.Set(tutorial, "contentTrans", Make("Content", panel.transform).transform);
        panel.SetActive(false); // until the tutorial's end shows it
    }

    /// <summary>An effect template; an attack's has a hit area that deals damage to buildings.</summary>
    private static GameObject Effect(string name, int damage = 0)
    {
        // Every effect is a template with a sprite; with damage 0 it stops there and has no hit
        // area.
        var effect = Engine.Template(name);
        effect.AddComponent<SpriteRenderer>();
        if (damage == 0) return effect;
        var area = effect.AddComponent<BoxCollider2D>();
        // A 3 by 3 trigger: AttackHit damages each building whose collider enters it, once, and
        // destroys the effect 0.5 s after its Start.
        area.isTrigger = true;
        area.size = new Vector2(3, 3);
        var hit = effect.AddComponent<AttackHit>();
        Engine.Set(hit, "damage", damage);
        Engine.Set(hit, "lifetime", 0.5f);
        return effect;
    }

    /// <summary>
    /// Short name for the bare FloorBreakEffect used in the stage table and in Boss.
    /// </summary>
    private static readonly Type F = typeof(FloorBreakEffect);

    /// <summary>
    /// The five stages, by the name the start command takes: background, boss, and the floors' effects for the
    /// building fields in their order: three normal buildings of one kind (3, 4 and 5 floors), three specials of
    /// two kinds (a floor of each), the boss (one floor). A bare FloorBreakEffect where src/ has no class for it.
    /// </summary>
    private static readonly (string name, Type type, Color bg, Type boss, Type[] effects)[] stages =
    {
        ("forest", typeof(StageForestInfo), new Color(0.55f, 0.8f, 0.95f), typeof(Building),
            new[] { typeof(WoodEffect), typeof(WoodEffect2), typeof(WoodEffect3), F, F, F, F, F, F, F }),
        ("sky", typeof(StageSkyInfo), new Color(0.45f, 0.7f, 1f), typeof(BuildingBossEagle),
            new[] { typeof(CloudEffect), typeof(Cloud2Effect), typeof(Cloud3Effect), typeof(BirdEffect), typeof(Bird2Effect),
                typeof(WingSlimeEffect), typeof(WingSlime2Effect), typeof(RocketEffect), typeof(Rocket2Effect), typeof(EagleEffect) }),
        ("desert", typeof(StageDesertInfo), new Color(0.95f, 0.8f, 0.5f), typeof(BuildingBossSphinx),
            new[] { typeof(CactusEffect), typeof(Cactus2Effect), typeof(Cactus3Effect), typeof(AmmoniteEffect), typeof(Ammonite2Effect),
                typeof(CobraEffect), typeof(Cobra2Effect), typeof(ScorpionEffect), typeof(Scorpion2Effect), typeof(SphinxEffect) }),
        ("deepsea", typeof(StageDeepSeatInfo), new Color(0.05f, 0.2f, 0.45f), typeof(BuildingBossSubmarine),
            new[] { typeof(FishEffect), typeof(Fish2Effect), typeof(Fish3Effect), typeof(FuguEffect), typeof(Fugu2Effect),
                typeof(SquidEffect), typeof(Squid2Effect), typeof(WhaleEffect), typeof(Whale2Effect), typeof(SubmarineEffect) }),
        ("steampunk", typeof(StageSteamPunkInfo), new Color(0.5f, 0.4f, 0.3f), typeof(BuildingBossTrain),
            new[] { typeof(Gear1Effect), typeof(Gear2Effect), typeof(Gear3Effect), typeof(Clock1Effect), typeof(Clock2Effect),
                typeof(Car1Effect), typeof(Car2Effect), typeof(AirShip1Effect), typeof(AirShip2Effect), typeof(TrainEffect) }),
    };

    /// <summary>
    /// Each stage with a particle system for each of its particle fields and a template for each building field;
    /// only the chosen stage's object is active, as one is in the editor.
    /// </summary>
    private static void Stages()
    {
        // Each stage gets a StageInfo subclass object and its background color; its particle
        // systems and building templates go into fields found through reflection.
        foreach (var (name, type, bg, boss, effects) in stages)
        {
            // Named after the type minus Info: StageSkyInfo becomes StageSky.
            var info = (StageInfo)Make(type.Name.Replace("Info", "")).AddComponent(type);
            // Only the stage named by Register stays active; the rest are built but inactive.
            info.gameObject.SetActive(name == stage);
            info.bgColor = bg;
            // Only the non-public instance fields this type declares itself, not inherited ones.
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            // Each ParticleSystem field gets a child particle system named after the field.
            foreach (FieldInfo f in fields.Where(f => f.FieldType == typeof(ParticleSystem)))
                f.SetValue(info, Add<ParticleSystem>(f.Name, info.transform));
            // The indices below take the GameObject fields to be three normal buildings, then
            // three specials, then the boss, in that order.
            FieldInfo[] buildings = fields.Where(f => f.FieldType == typeof(GameObject)).ToArray();
            for (int i = 0; i < buildings.Length; i++)
            {
                // Template name from the field name, with the first letter raised and the last
                // three characters dropped, so a field eggSrc would give Egg.
                string template = char.ToUpper(buildings[i].Name[0]) + buildings[i].Name[1..^3];
                // For i 0 to 2, effects[i] is repeated i + 3 times (3, 4, 5 floors); for i 3 to 5,
                // the pair effects[2i-3] and effects[2i-2] is taken, so i 3 gets 3 and 4 and i 5
                // gets 7 and 8; the boss gets effects[9] alone.
                Type[] floors = i < 3 ? Enumerable.Repeat(effects[i], i + 3).ToArray() : i < 6 ? effects[(2 * i - 3)..(2 * i - 1)] : new[] { effects[9] };
                // The first six are plain Buildings; the boss uses the stage's boss type, which
                // for forest is Building as well.
                GameObject building = Building(template, i < 6 ? typeof(Building) : boss, floors);
                // The seventh field is the boss, set up further before it is stored.
                if (i == 6) Boss(building.GetComponent<Building>());
                buildings[i].SetValue(info, building);
            }
        }
    }

    /// <summary>
    /// A boss's floor of 200 HP, so each threshold comes in 20 to 50 hits of 1, with the Animator its clips run on;
    /// and what each boss holds besides.
    /// </summary>
    private static void Boss(Building boss)
    {
        Transform t = boss.transform;
        Floor floor = boss.GetComponentInChildren<Floor>();
        // The boss's single floor gets 200 HP instead of the 3 that Building gives each floor, and
        // it gets an Animator on that floor.
        Engine.Set(floor, "hp", 200);
        Add<Animator>("Animator", floor.transform);
        // Picks by the boss's runtime type; forest's plain Building falls to default.
        switch (boss)
        {
            case BuildingBossEagle _:
                // The eagle gets an egg template, a one-floor Building, and a spawn point under
                // itself.
                Engine.Set(boss, "eggSrc", Building("Egg", typeof(Building), F));
                Engine.Set(boss, "spawnPosTrans", Below(Make("EggSpawn", t)));
                break;
            case BuildingBossSubmarine _:
                // The submarine's poison template is built with FloorPoison as its building
                // component.
                Engine.Set(boss, "poisonBuildSrc", Building("Poison", typeof(FloorPoison), F));
                Engine.Set(boss, "spawnPosTrans", Below(Make("PoisonSpawn", t)));
                break;
            case BuildingBossSphinx _:
                // The floor's renderers: the sphinx, then the invincible and the gold looks, faded in by its patterns.
                string[] looks = { "originalSphinxSprite", "invinsibleSphinxSprite", "goldSphinxSprite" };
                // The assignment's value is the sprite just put on the floor's renderer, so the
                // field and the renderer hold the same sprite.
                Engine.Set(boss, looks[0], floor.GetComponent<SpriteRenderer>().sprite = Art("sphinx"));
                foreach (string look in looks.Skip(1))
                {
                    var overlay = Add<SpriteRenderer>(look, floor.transform);
                    Engine.Set(boss, look, overlay.sprite = Art(look));
                    // The overlays start fully transparent.
                    overlay.color = new Color(1, 1, 1, 0);
                }
                break;
            case BuildingBossTrain _:
                // The train needs nothing beyond the floor's HP and Animator.
                break;
            default:
                // The rose's vines, switched on by its clip's events; inside its own box, where only the player can
                // meet them (layers are not modelled).
                var vines = Make("Vines", t);
                // The vines sit 0.5 up from the building's origin, the middle of its one-floor
                // box, at x -0.25 and 0.25; each is a 0.4 by 0.6 trigger handed to Vine as col.
                vines.transform.localPosition = new Vector3(0, 0.5f, 0);
                foreach (float x in new[] { -0.25f, 0.25f })
                {
                    var vine = Add<Vine>("Vine", vines.transform);
                    vine.transform.localPosition = new Vector3(x, 0, 0);
                    var col = vine.gameObject.AddComponent<BoxCollider2D>();
                    col.size = new Vector2(0.4f, 0.6f);
                    col.isTrigger = true;
                    Engine.Set(vine, "col", col);
                }
                break;
        }
    }

    /// <summary>A boss's spawn point, below it: what it drops falls clear of it.</summary>
    private static Transform Below(GameObject point)
    {
        // For a one-floor boss the box spans local y 0 to 1, so this point is 1.5 units under its
        // bottom.
        point.transform.localPosition = new Vector3(0, -1.5f, 0);
        return point.transform;
    }

    /// <summary>A building template: a falling body with its floors stacked from the lowest up, three hits each.</summary>
    private static GameObject Building(string name, Type kind, params Type[] floors)
    {
        // A template carrying the building component of the given kind, a Rigidbody2D and one box
        // around all of its floors.
        var building = Engine.Template(name);
        building.AddComponent(kind);
        building.AddComponent<Rigidbody2D>();
        var box = building.AddComponent<BoxCollider2D>();
        // The box is 3 wide, one unit tall per floor, and offset by half its height so its bottom
        // is the origin: 4 floors give a size of 3×4 and an offset of 2, spanning y 0 to 4.
        box.size = new Vector2(3, floors.Length);
        box.offset = new Vector2(0, floors.Length / 2f);
        for (int i = 0; i < floors.Length; i++)
        {
            var floor = Make("Floor" + i, building.transform);
            // Floor i is centered at i + 0.5, one unit each; Building.Awake sorts floors by
            // height, lowest first, so the bottom floor takes hits first.
            floor.transform.localPosition = new Vector3(0, i + 0.5f, 0);
            floor.AddComponent<SpriteRenderer>().sprite = Art(name + "_floor");
            // Three HP per floor; Boss raises its floor to 200.
            Engine.Set(floor.AddComponent<Floor>(), "hp", 3);
            // The floor's effect type from the table, a bare FloorBreakEffect when the stage has
            // no specific one.
            floor.AddComponent(floors[i]);
        }
        return building;
    }
}
