using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BuildingsTests
{
    static List<string> Played => AudioSource.played;
    static readonly Type[] Stages = { typeof(StageForestInfo), typeof(StageSkyInfo), typeof(StageDesertInfo), typeof(StageDeepSeatInfo), typeof(StageSteamPunkInfo) };

    // The in-game scene: sound, camera, game and UI managers (three hearts), player info, the building manager
    // and the player on the floor line, its collider solid as in a jump.
    static Character Run(Action build)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Engine.Build(() =>
        {
            var audio = new GameObject("audio");
            audio.AddComponent<AudioSource>();
            Engine.Set(audio.AddComponent<AudioManager>(), "clips", new[] { "building_down", "forest_mushroom_hit", "slime_break", "wood_break1", "wood_hit1", "wood_hit2", "wood_hit3" }
                .Select(n => new AudioClip { name = n }).ToList());
            var player = new GameObject("player");
            player.transform.position = new Vector3(0, -2.9f, 0);
            player.AddComponent<Rigidbody2D>().isKinematic = true;
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Animator>();
            player.AddComponent<PlayerController>();
            Engine.Set(player.AddComponent<Character>(), "jumpParticleSrc", Engine.Template("dust"));
            var cam = new GameObject("camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraFollow>().targetTrans = player.transform;
            Engine.Set(new GameObject("game").AddComponent<GameManager>(), "diamondParticle", new GameObject("diamonds").AddComponent<ParticleSystem>());
            var ui = new GameObject("ui").AddComponent<UIGameManager>();
            Engine.Set(ui, "hearts", new[] { new GameObject("h1"), new GameObject("h2"), new GameObject("h3") });
            Engine.Set(ui, "bloodScreen", ui.gameObject.AddComponent<CanvasGroup>());
            Engine.Set(ui, "diamondText", ui.gameObject.AddComponent<Text>());
            var items = ui.getItemDirectionManager = new GameObject("items").AddComponent<GetItemDirectionManager>();
            Engine.Set(items, "diamondIconSrc", Engine.Template("icon"));
            Engine.Set(items, "diamondTarget", items.transform);
            new GameObject("info").AddComponent<PlayerInfo>();
            new GameObject("manager").AddComponent<BuildingManager>();
            build();
        });
        var c = Object.FindObjectOfType<Character>();
        c.collider2D.isTrigger = false;
        return c;
    }

    // A stage with a particle system named "<stage>.<field>" for each particle field and a still building
    // template for each building field.
    static StageInfo Stage(Type type)
    {
        var stage = (StageInfo)new GameObject(type.Name).AddComponent(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (f.FieldType == typeof(ParticleSystem))
                f.SetValue(stage, new GameObject(type.Name + "." + f.Name).AddComponent<ParticleSystem>());
            else if (f.FieldType == typeof(GameObject))
            {
                var t = Engine.Template(f.Name);
                t.AddComponent<Rigidbody2D>().isKinematic = true;
                t.AddComponent<Building>();
                f.SetValue(stage, t);
            }
        return stage;
    }

    // A floor with its effect at local height y, with three sprites and an animator below it.
    static void AddFloor(GameObject building, Type effect, int hp, float y = 0)
    {
        var go = new GameObject("floor");
        go.transform.SetParent(building.transform);
        go.transform.localPosition = new Vector3(0, y, 0);
        go.AddComponent(effect);
        Engine.Set(go.AddComponent<Floor>(), "hp", hp);
        for (int i = 0; i < 3; i++)
            new GameObject("sprite").AddComponent<SpriteRenderer>().transform.SetParent(go.transform);
        new GameObject("anim").AddComponent<Animator>().transform.SetParent(go.transform);
    }

    static Building Block(Type effect, int hp, float x, float y = 0)
    {
        var go = new GameObject("block");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        var b = go.AddComponent<Building>();
        AddFloor(go, effect, hp);
        return b;
    }

    [Theory]
    [InlineData(typeof(StageForestInfo), "woodBuildingSrc mushroomSrc wood2BuildingSrc slimeSrc wood3BuildingSrc flowerSrc bossRoseSrc woodBuildingSrc")]
    [InlineData(typeof(StageSkyInfo), "cloud01Src birdSrc cloud02Src wingSlimeSrc cloud03Src rocketSrc bossSrc cloud01Src")]
    [InlineData(typeof(StageDesertInfo), "cactus01Src ammoSrc cactus02Src cobraSrc cactus03Src scorpionSrc bossSrc cactus01Src")]
    [InlineData(typeof(StageDeepSeatInfo), "fish01Src fuguSrc fish02Src squidSrc fish03Src whaleSrc bossSrc fish01Src")]
    [InlineData(typeof(StageSteamPunkInfo), "level01Src type01Src level02Src type02Src level03Src type03Src bossSrc level01Src")]
    public void StageRegistersAndTheManagerSpawnsItsHooksInOrderEachBuilding16AboveThePlayer(Type type, string order)
    {
        Run(() => Stage(type).bgColor = Color.red);
        Assert.Equal(Color.red, Camera.main.backgroundColor);
        var names = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            Engine.Frames(2);
            var b = Object.FindObjectOfType<Building>();
            Assert.Equal(13.1f, b.transform.position.y, 3);
            Assert.Equal(0f, b.transform.position.x);
            names.Add(b.name.Replace("(Clone)", ""));
            Object.Destroy(b.gameObject);
        }
        Assert.Equal(order, string.Join(" ", names));
    }

    // The stage whose particles each kind of block bursts, by the start of its effect's name.
    const string Kinds = "Wood:Forest Cloud:Sky Bird:Sky WingSlime:Sky Rocket:Sky Eagle:Sky Cactus:Desert Ammonite:Desert Cobra:Desert "
        + "Scorpion:Desert Sphinx:Desert Fish:DeepSeat Fugu:DeepSeat Squid:DeepSeat Whale:DeepSeat Submarine:DeepSeat Gear:SteamPunk "
        + "Clock:SteamPunk Car:SteamPunk AirShip:SteamPunk Train:SteamPunk";

    [Fact]
    public void EachBlockSoundsItsHitAndBreakAndBurstsItsOwnStagesParticlesWhereItBroke()
    {
        var effects = typeof(FloorBreakEffect).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(FloorBreakEffect))).ToList();
        var blocks = new List<Building>();
        Run(() =>
        {
            foreach (Type s in Stages) Stage(s);
            for (int i = 0; i < effects.Count; i++) blocks.Add(Block(effects[i], 1, i + 1));
        });
        var systems = Engine.Live().Select(g => g.GetComponent<ParticleSystem>()).Where(p => p != null).ToList();
        for (int i = 0; i < effects.Count; i++)
        {
            Played.Clear();
            blocks[i].Hit(1);
            Assert.Equal(2, Played.Count);
            string stage = Kinds.Split(' ').Select(k => k.Split(':')).First(k => effects[i].Name.StartsWith(k[0]))[1];
            ParticleSystem burst = systems.Single(p => p.transform.position.x == i + 1);
            Assert.StartsWith("Stage" + stage + "Info.", burst.name);
            Assert.True(burst.particleCount > 0);
        }
    }

    [Fact]
    public void WoodAndFishBlocksPlayEachOfTheThreeHitSounds()
    {
        var types = new[] { typeof(WoodEffect), typeof(WoodEffect3), typeof(FishEffect), typeof(Fish2Effect), typeof(Fish3Effect) };
        var blocks = new List<Building>();
        Run(() => blocks = types.Select((t, i) => Block(t, 1000, i)).ToList());
        foreach (Building b in blocks)
        {
            Played.Clear();
            for (int i = 0; i < 60; i++) b.Hit(1);
            Assert.Equal(new[] { "wood_hit1", "wood_hit2", "wood_hit3" }, Played.Distinct().OrderBy(n => n));
        }
    }

    [Fact]
    public void HitsBreakTheLowestFloorFirstWhateverItsPlaceAmongTheChildren()
    {
        Building b = null;
        Run(() => AddFloor((b = Block(typeof(FloorBreakEffect), 1, 0, 5)).gameObject, typeof(FloorBreakEffect), 1, -1));
        b.Hit(1);
        Assert.Equal(5f, b.floorList.Single().transform.position.y);
    }

    // The player, at y 5, meets a building of gravity 2 while moving up at 20.
    static (Character, Building) Landing(bool shield)
    {
        Building b = null;
        var c = Run(() =>
        {
            b = Block(typeof(WoodEffect), 5, 0, 7.5f);
            b.gameObject.AddComponent<BoxCollider2D>();
        });
        b.rigidbody2D.isKinematic = c.rigidbody2D.isKinematic = false;
        b.rigidbody2D.gravityScale = 2;
        c.transform.position = new Vector3(0, 5, 0);
        c.rigidbody2D.velocity = Vector2.up * 20;
        if (shield) c.ShieldOn();
        return (c, b);
    }

    [Fact]
    public void MeetingThePlayerBouncesUpSilentlyAndLendsItsGravityForTheTimeTheMeetingSpeedGives()
    {
        var (c, b) = Landing(false);
        Engine.Seconds(0.3f);
        Assert.Empty(Played); // its landing sound is for the ground
        Assert.True(b.rigidbody2D.velocity.y > 0);
        Assert.Equal(2f, c.rigidbody2D.gravityScale);
        Engine.Seconds(0.26f);
        Assert.Equal(1f, c.rigidbody2D.gravityScale);
        Assert.True(c.transform.position.y > 0);
    }

    [Fact]
    public void LandingOnAShieldedPlayerDownBouncesItToTheFloorLinePastTheSpeedCap()
    {
        var (c, b) = Landing(true);
        Engine.Seconds(0.2f);
        Assert.True(b.rigidbody2D.velocity.y > 0);
        Assert.Equal(-2.9f, c.transform.position.y);
    }

    // The stage's manager spawns the boss as its seventh building: one floor of 100 HP with the boss's effect.
    static T Boss<T>(Type stage, Type effect, Action<T, GameObject> more = null) where T : Building
    {
        Run(() =>
        {
            var t = Engine.Template("boss");
            t.AddComponent<Rigidbody2D>();
            t.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            AddFloor(t, effect, 100);
            T boss = t.AddComponent<T>();
            more?.Invoke(boss, t);
            Engine.Set(Stage(stage), "bossSrc", t);
        });
        Engine.Set(BuildingManager.Instance, "spawnIndex", 6);
        Engine.Frames(2);
        return Object.FindObjectOfType<T>();
    }

    static void SpawnPoint(Building boss, GameObject t) => Engine.Set(boss, "spawnPosTrans", Engine.Template("spawn", t.transform).transform);

    static float Target(Building boss) => Engine.Get<float>(boss, "targetRatio");

    static int Count(string name) => Engine.Live().Count(g => g.name == name);

    // Destroying it bursts its stage's boss particles and gives diamonds in [min, max], shown in the UI.
    static void Destroy(Building boss, string stage, int min, int max)
    {
        boss.Hit(100);
        Engine.Frames(1);
        Assert.False(boss);
        Assert.Equal(22, Engine.Live().Single(g => g.name == stage + ".boss").GetComponent<ParticleSystem>().particleCount);
        Assert.InRange(PlayerInfo.Instance.myData.diamond, min, max);
        Assert.Equal(PlayerInfo.Instance.myData.diamond.ToString(), Object.FindObjectOfType<Text>().text);
        Assert.True(Engine.Live().Single(g => g.name == "diamonds").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void TrainRisesAndSlamsPastEachThresholdSteppingItAfterTheBounce()
    {
        var train = Boss<BuildingBossTrain>(typeof(StageSteamPunkInfo), typeof(TrainEffect));
        var anim = train.GetComponentInChildren<Animator>();
        train.Hit(15);
        Assert.Equal("Attack", anim.currentState);
        Engine.Seconds(0.7f);
        Assert.Equal(7f, train.transform.position.y, 1);
        train.Hit(45);
        Engine.Seconds(1f);
        Assert.Equal("Idle", anim.currentState);
        Assert.Equal(0.3f, Target(train), 3);
        Destroy(train, "StageSteamPunkInfo", 65, 74);
    }

    [Fact]
    public void EagleParksThenLaysTwelveEggsAtItsFirstThresholdAndDivesAtTheNext()
    {
        var eagle = Boss<BuildingBossEagle>(typeof(StageSkyInfo), typeof(EagleEffect), (boss, t) =>
        {
            var egg = Engine.Template("egg");
            egg.AddComponent<Rigidbody2D>();
            egg.AddComponent<Building>();
            AddFloor(egg, typeof(FloorBreakEffect), 5);
            Engine.Set(boss, "eggSrc", egg);
            SpawnPoint(boss, t);
        });
        var anim = eagle.GetComponentInChildren<Animator>();
        eagle.Hit(15);
        Assert.Null(anim.currentState);
        Engine.Seconds(2f);
        Assert.Equal(4f, eagle.transform.position.y, 3);
        eagle.Hit(1);
        Assert.Equal("Skill", anim.currentState);
        Engine.Seconds(7.3f);
        Assert.Equal("SkillOver", anim.currentState);
        var eggs = Engine.Live().Where(g => g.name == "egg(Clone)").ToList();
        Assert.Equal(12, eggs.Count);
        Assert.All(eggs, e => Assert.Equal(1, e.GetComponent<Building>().floorList[0].nowHp.IntValue()));
        eagle.Hit(1);
        Assert.Equal("Skill", anim.currentState);
        Engine.Seconds(1.4f);
        Assert.Equal("SkillOver", anim.currentState);
        Assert.Equal(0.7f, Target(eagle), 3);
        Destroy(eagle, "StageSkyInfo", 45, 54);
    }

    [Fact]
    public void SubmarineRisesAndDropsThreePoisonBlocksThatHurtThePlayer()
    {
        var sub = Boss<BuildingBossSubmarine>(typeof(StageDeepSeatInfo), typeof(SubmarineEffect), (boss, t) =>
        {
            var poison = Engine.Template("poison");
            poison.AddComponent<Rigidbody2D>();
            poison.AddComponent<BoxCollider2D>();
            poison.AddComponent<FloorPoison>();
            AddFloor(poison, typeof(FloorBreakEffect), 1);
            Engine.Set(boss, "poisonBuildSrc", poison);
            SpawnPoint(boss, t);
        });
        float y = sub.transform.position.y;
        sub.Hit(20);
        Engine.Seconds(0.4f);
        Assert.True(sub.transform.position.y > y + 1);
        Engine.Seconds(6.2f);
        Assert.Equal(3, Count("poison(Clone)"));
        Assert.False(Engine.Get<GameObject[]>(UIGameManager.Instance, "hearts")[2].activeSelf);
        Assert.Equal(0.6f, Target(sub), 3);
        Destroy(sub, "StageDeepSeatInfo", 35, 44);
    }

    [Fact]
    public void SphinxTurnsInvincibleOnceThenDivesAtTheNextThreshold()
    {
        var sphinx = Boss<BuildingBossSphinx>(typeof(StageDesertInfo), typeof(SphinxEffect));
        var sprites = sphinx.floorList[0].spriteRenderer;
        sprites[2].color = Color.clear;
        sphinx.Hit(15);
        Engine.Seconds(1.6f);
        Assert.Equal(7f, sphinx.transform.position.y, 3);
        Assert.Equal(0f, sprites[0].color.a, 3);
        Assert.Equal(0.5f, sprites[1].color.a, 3);
        Engine.Seconds(0.5f);
        sphinx.Hit(5);
        Engine.Seconds(1.2f);
        Assert.Equal(1f, sprites[2].color.a, 3);
        Engine.Seconds(0.4f);
        Assert.Equal(0.7f, Target(sphinx), 3);
        Engine.Seconds(7.2f);
        Assert.Equal(1f, sprites[0].color.a, 3);
        Assert.Equal(0f, sprites[1].color.a, 3);
        Assert.Equal(0f, sprites[2].color.a, 3);
        Destroy(sphinx, "StageDesertInfo", 55, 64);
    }
}
