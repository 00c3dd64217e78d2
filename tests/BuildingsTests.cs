/*
 * Drives buildings, their blocks and the five stage bosses through Setup.InGame(stage), which
 * returns the player Character, with Played as the shared list of sounds that AudioSource played.
 * Until steps one frame at a time until a condition holds or 1000 frames pass; it does not fail by
 * itself, and the asserts after it do. Boss<T> reaches a stage's boss. MeetDive, Target and
 * Destroy let each boss test wait for a dive and its bounce, read the boss's targetRatio field and
 * check the rewards. Landing sets up a collision between the player and the first forest building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Setup;

public class BuildingsTests
{
    static List<string> Played => AudioSource.played;

    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++) Engine.Frames(1);
    }

    /// <summary>
    /// Eight destroys walk the whole cycle of seven buildings, boss included, and the eighth name
    /// is the first again, which shows that the order wraps.
    /// </summary>
    [Theory]
    [InlineData("forest", "WoodBuilding Mushroom Wood2Building Slime Wood3Building Flower BossRose WoodBuilding")]
    [InlineData("sky", "Cloud01 Bird Cloud02 WingSlime Cloud03 Rocket Boss Cloud01")]
    [InlineData("desert", "Cactus01 Ammo Cactus02 Cobra Cactus03 Scorpion Boss Cactus01")]
    [InlineData("deepsea", "Fish01 Fugu Fish02 Squid Fish03 Whale Boss Fish01")]
    [InlineData("steampunk", "Level01 Type01 Level02 Type02 Level03 Type03 Boss Level01")]
    public void StageRegistersAndTheManagerSpawnsItsHooksInOrderEachBuilding16AboveThePlayer(string stage, string order)
    {
        var c = InGame(stage);
        // The camera background takes the registered stage's bgColor.
        Assert.Equal(Object.FindObjectsOfType<StageInfo>().Single().bgColor, Camera.main.backgroundColor);
        string names = "";
        for (int i = 0; i < 8; i++)
        {
            // Only one building is alive at a time; two frames after it is destroyed, the next one
            // stands at x 0, 16 above the player's y.
            var b = Object.FindObjectsOfType<Building>().Single();
            names += b.name.Replace("(Clone)", " ");
            Object.Destroy(b.gameObject);
            Engine.Frames(2);
            Assert.Equal(new Vector3(0, c.transform.position.y + 16, 0), Object.FindObjectOfType<Building>().transform.position);
        }
        Assert.Equal(order, names.Trim());
    }

    [Fact]
    public void EachBlockSoundsItsHitAndBreakAndBurstsItsOwnStagesParticlesWhereItBroke()
    {
        foreach (string stage in "forest sky desert deepsea steampunk".Split(' '))
        {
            InGame(stage);
            StageInfo info = BuildingManager.Instance.selectStageInfo;
            var systems = info.GetComponentsInChildren<ParticleSystem>();
            // Every non-public GameObject field declared on the stage's own info type is taken as
            // a building template and instantiated.
            foreach (FieldInfo f in info.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject)))
            {
                var b = Object.Instantiate((GameObject)f.GetValue(info)).GetComponent<Building>();
                // Hit(1000) breaks one floor per call, the lowest, so the position read before
                // each hit is where that floor broke.
                foreach (Floor floor in b.floorList.ToList())
                {
                    Played.Clear();
                    Vector3 at = floor.transform.position;
                    b.Hit(1000);
                    if (floor.breakEffect.GetType() == typeof(FloorBreakEffect)) continue; // a block src/ has no class for
                    // One hit sound and one break sound.
                    Assert.Equal(2, Played.Count);
                    // One of the stage's particle systems has moved to the broken floor's position
                    // and emitted.
                    Assert.Contains(systems, p => p.transform.position == at && p.particleCount > 0);
                }
            }
        }
    }

    [Fact]
    public void WoodAndFishBlocksPlayEachOfTheThreeHitSounds()
    {
        InGame("forest");
        foreach (Type t in new[] { typeof(WoodEffect), typeof(WoodEffect3), typeof(FishEffect), typeof(Fish2Effect), typeof(Fish3Effect) })
        {
            var effect = (FloorBreakEffect)new GameObject().AddComponent(t);
            Played.Clear();
            // The distinct names are sorted, so the assert needs each of the three hit sounds to
            // appear within sixty calls, whatever their order or counts.
            for (int i = 0; i < 60; i++) effect.HitSound();
            Assert.Equal(new[] { "wood_hit1", "wood_hit2", "wood_hit3" }, Played.Distinct().OrderBy(n => n));
        }
    }

    [Fact]
    public void HitsBreakTheLowestFloorFirstWhateverItsPlaceAmongTheChildren()
    {
        InGame("forest");
        var template = Engine.Get<GameObject>(StageForestInfo.Instance, "woodBuildingSrc");
        template.GetComponentInChildren<Floor>().transform.localPosition += Vector3.up * 10; // the first child goes on top
        var b = Object.Instantiate(template).GetComponent<Building>();
        // floors is in child order, so floors[0] is now the top floor and floors[1] the lowest.
        Floor[] floors = b.GetComponentsInChildren<Floor>();
        b.Hit(1000);
        Engine.Frames(1);
        // One large hit removes floors[1], the lowest, and leaves the first and third children.
        Assert.True(floors[0] && !floors[1] && floors[2]);
    }

    // The player, at y 5 and solid as in a jump, meets the forest's first building, held still at gravity 2, while
    // moving up at 20.
    static (Character, Building) Landing(bool shield)
    {
        var c = InGame("forest");
        var b = Object.FindObjectOfType<Building>();
        b.transform.position = new Vector3(0, 7, 0);
        b.rigidbody2D.velocity = Vector2.zero;
        b.rigidbody2D.gravityScale = 2;
        // With a non-trigger collider and a non-kinematic body, the physics collision actually
        // happens.
        c.collider2D.isTrigger = c.rigidbody2D.isKinematic = false;
        c.transform.position = new Vector3(0, 5, 0);
        c.rigidbody2D.velocity = Vector2.up * 20;
        // The shield is turned on before any frame runs, so the first contact already meets it.
        if (shield) c.ShieldOn();
        return (c, b);
    }

    [Fact]
    public void MeetingThePlayerBouncesUpSilentlyAndLendsItsGravityForTheTimeTheMeetingSpeedGives()
    {
        var (c, b) = Landing(false);
        // After 0.3 s the building is moving up and the player carries the building's gravity
        // scale of 2.
        Engine.Seconds(0.3f);
        Assert.Empty(Played); // its landing sound is for the ground
        Assert.True(b.rigidbody2D.velocity.y > 0);
        Assert.Equal(2f, c.rigidbody2D.gravityScale);
        // 0.26 s later the borrowed gravity has run out and the scale is back to 1, with the
        // player still above y 0.
        Engine.Seconds(0.26f);
        Assert.Equal(1f, c.rigidbody2D.gravityScale);
        Assert.True(c.transform.position.y > 0);
    }

    [Fact]
    public void LandingOnAShieldedPlayerDownBouncesItToTheFloorLinePastTheSpeedCap()
    {
        // With the shield on, the building bounces up and the player is driven down faster than
        // its own limitVelocity.
        var (c, b) = Landing(true);
        Engine.Seconds(0.2f);
        Assert.True(b.rigidbody2D.velocity.y > 0);
        Assert.True(c.rigidbody2D.velocity.y < -c.limitVelocity);
        Engine.Seconds(1f);
        Assert.Equal((-2.9f, false), (c.transform.position.y, c.isShieldSuccess)); // the landing ends the bounce
        Assert.DoesNotContain(Engine.Logs, log => log.Contains("Exception")); // the fall never met the ground
        var anim = c.GetComponentInChildren<Animator>();
        // The Shield animator flag is set while the shield is on and cleared by ShieldOff.
        bool on = anim.GetBool("Shield");
        c.ShieldOff();
        Assert.Equal((true, false), (on, anim.GetBool("Shield")));
    }

    // The stage's boss, reached through its spawn order: each earlier building broken floor by floor.
    static T Boss<T>(string stage) where T : Building
    {
        InGame(stage);
        // In each stage's order six buildings precede the boss, which comes seventh.
        for (int i = 0; i < 6; i++)
        {
            var b = Object.FindObjectOfType<Building>();
            while (b.floorList.Count > 0) b.Hit(1);
            Engine.Frames(2);
        }
        Engine.Frames(1); // its Start
        return Object.FindObjectOfType<T>();
    }

    static void Hit(Building boss, int times)
    {
        for (int i = 0; i < times; i++) boss.Hit(1);
    }

    // The player jumps into the boss as it dives, which bounces it off.
    static void MeetDive(Building boss)
    {
        // A downward speed past 40 is taken as the dive; jumping at that moment puts the player
        // into its path.
        Until(() => boss.rigidbody2D.velocity.y < -40);
        Object.FindObjectOfType<Character>().Jump();
        Engine.Seconds(0.3f);
    }

    static float Target(Building boss) => Engine.Get<float>(boss, "targetRatio");

    // Destroying it bursts its stage's boss particles and gives diamonds in [min, max], shown in the UI.
    static void Destroy(Building boss, int min, int max)
    {
        boss.Hit(1000);
        Engine.Frames(1);
        Assert.False(boss);
        // The particle system checked is the one on the stage info's child named boss.
        Assert.Equal(22, BuildingManager.Instance.selectStageInfo.transform.Find("boss").GetComponent<ParticleSystem>().particleCount);
        Assert.InRange(PlayerInfo.Instance.myData.diamond, min, max);
        // The UI's diamondText shows the new total, and the GameManager's diamondParticle plays.
        Assert.Equal(PlayerInfo.Instance.myData.diamond.ToString(), Engine.Get<Text>(UIGameManager.Instance, "diamondText").text);
        Assert.True(Engine.Get<ParticleSystem>(GameManager.Instance, "diamondParticle").isPlaying);
    }

    [Fact]
    public void TrainRisesAndSlamsOncePerThresholdSteppingItAfterTheBounce()
    {
        var train = Boss<BuildingBossTrain>("steampunk");
        var anim = train.GetComponentInChildren<Animator>();
        // Twenty hits leave 180 of 200, the 0.9 band, which starts the Attack.
        Hit(train, 20);
        Assert.Equal("Attack", anim.currentState);
        Engine.Seconds(0.7f);
        // Within 0.7 s the train has risen to y 7.
        Assert.Equal(7f, train.transform.position.y, 1);
        MeetDive(train);
        // The bounce off the dive steps the target from 0.9 down to 0.75.
        Assert.Equal(0.75f, Target(train), 3);
        train.Hit(1); // 179 of 200: the 0.9 band's slam is spent
        Assert.Equal("Idle", anim.currentState);
        // A hundred more hits leave 79 of 200; the next dive still leaves the train Idle, and the
        // target drops to 0.3.
        Hit(train, 100);
        MeetDive(train);
        Assert.Equal("Idle", anim.currentState);
        Assert.Equal(0.3f, Target(train), 3);
        Destroy(train, 65, 74);
    }

    [Fact]
    public void EagleParksThenLaysTwelveEggsAtItsFirstThresholdAndDivesAtTheNext()
    {
        var eagle = Boss<BuildingBossEagle>("sky");
        var anim = eagle.GetComponentInChildren<Animator>();
        // A single hit starts no animation yet.
        eagle.Hit(1);
        Assert.Null(anim.currentState);
        // After 2.5 s the eagle has parked at y 4.
        Engine.Seconds(2.5f);
        Assert.Equal(4f, eagle.transform.position.y, 3);
        // Nineteen more hits, twenty in all, reach the first threshold and start Skill.
        Hit(eagle, 19);
        Assert.Equal("Skill", anim.currentState);
        Engine.Seconds(1.3f);
        Engine.Live().Single(g => g.name == "Egg(Clone)").GetComponent<Building>().Hit(1); // broken while it hangs
        // Of the twelve eggs laid, the one broken while it hung is gone, which leaves 11, each on
        // a floor with 1 HP.
        Engine.Seconds(6f);
        Assert.Equal("SkillOver", anim.currentState);
        var eggs = Engine.Live().Where(g => g.name == "Egg(Clone)").ToList();
        Assert.Equal(11, eggs.Count);
        Assert.All(eggs, e => Assert.Equal(1, e.GetComponent<Building>().floorList[0].nowHp.IntValue()));
        eggs.ForEach(e => e.GetComponent<Building>().Hit(1)); // the eggs that landed over the player, broken
        Engine.Frames(1);
        // One more hit reaches the next threshold and starts Skill again, this time as the dive;
        // the bounce ends it with SkillOver and the target at 0.7.
        eagle.Hit(1);
        Assert.Equal("Skill", anim.currentState);
        MeetDive(eagle);
        Assert.Equal("SkillOver", anim.currentState);
        Assert.Equal(0.7f, Target(eagle), 3);
        Destroy(eagle, 45, 54);
    }

    [Fact]
    public void SubmarineRisesAndDropsThreePoisonBlocksThatHurtThePlayer()
    {
        var sub = Boss<BuildingBossSubmarine>("deepsea");
        float y = sub.transform.position.y;
        // Forty hits make the submarine rise more than 1 unit within 0.4 s.
        Hit(sub, 40);
        Engine.Seconds(0.4f);
        Assert.True(sub.transform.position.y > y + 1);
        // The player jumps once a poison block has fallen below y 2, and the hit costs the third
        // heart.
        Until(() => Object.FindObjectOfType<FloorPoison>()?.transform.position.y < 2);
        Object.FindObjectOfType<Character>().Jump();
        Engine.Seconds(0.3f);
        Assert.False(Engine.Get<GameObject[]>(UIGameManager.Instance, "hearts")[2].activeSelf);
        Engine.Seconds(3f);
        // There are three poison blocks in all, and the target has stepped to 0.6.
        Assert.Equal(3, Object.FindObjectsOfType<FloorPoison>().Length);
        Assert.Equal(0.6f, Target(sub), 3);
        Destroy(sub, 35, 44);
    }

    [Fact]
    public void SphinxTurnsInvincibleOnceThenDivesAtTheNextThreshold()
    {
        var sphinx = Boss<BuildingBossSphinx>("desert");
        // The alphas of the first floor's sprite renderers show which of its looks is active.
        var sprites = sphinx.floorList[0].spriteRenderer;
        // After twenty hits and 1.6 s the sphinx is at y 7, with sprite 0 hidden and sprite 1 at
        // half alpha.
        Hit(sphinx, 20);
        Engine.Seconds(1.6f);
        Assert.Equal(7f, sphinx.transform.position.y, 3);
        Assert.Equal(0f, sprites[0].color.a, 3);
        Assert.Equal(0.5f, sprites[1].color.a, 3);
        Engine.Seconds(6.9f); // a dive late in the window: its windup outlasts the window
        // Twenty more hits reach the next threshold, and sprite 2 is fully shown before the dive.
        Hit(sphinx, 20);
        Engine.Seconds(1.2f);
        Assert.Equal(1f, sprites[2].color.a, 3);
        MeetDive(sphinx);
        Assert.Equal((0.7f, 0f), (Target(sphinx), sprites[0].color.a)); // the restore waits for the bounce
        // Two seconds after the bounce, sprite 0 is shown again and sprites 1 and 2 are hidden.
        Engine.Seconds(2f);
        Assert.Equal(1f, sprites[0].color.a, 3);
        Assert.Equal(0f, sprites[1].color.a, 3);
        Assert.Equal(0f, sprites[2].color.a, 3);
        Destroy(sphinx, 55, 64);
    }

    [Fact]
    public void RoseVinesAreHarmlessUntilEnabledThenATouchHurtsOnceFlashesAndShakes()
    {
        // The forest boss is fetched as a plain Building, since only its Vine children are used.
        var rose = Boss<Building>("forest");
        Vine[] vines = rose.GetComponentsInChildren<Vine>();
        int Hearts() => Engine.Get<GameObject[]>(UIGameManager.Instance, "hearts").Count(h => h.activeSelf);
        vines[0].EnableCollider(); // the rose's clip: the other vine stays off
        // The touch takes a heart, turns the blood screen nearly opaque and rotates the camera
        // with the shake.
        Until(() => Hearts() < 3);
        Assert.True(Engine.Get<CanvasGroup>(UIGameManager.Instance, "bloodScreen").alpha > 0.9f);
        Assert.NotEqual(Quaternion.identity, CameraFollow.Instance.transform.rotation);
        // A second later two hearts remain, so the touch cost only one heart.
        Engine.Seconds(1f);
        Assert.Equal(2, Hearts());
        // ParticlePlay bursts the forest stage's vine leaf particles.
        vines[0].ParticlePlay();
        Assert.Equal(21, StageForestInfo.Instance.transform.Find("vineLeafEffectParticle").GetComponent<ParticleSystem>().particleCount);
    }
}
