/*
 * Checks the jump gauge, the attack effects by weapon, the lobby fireworks, costume refreshes and
 * the axe ghost trail, with Played for AudioSource.played and Count for live objects by name.
 * Tests either start with Setup.InGame or load the registered Scenes from the loader, setting data
 * there before the next scene reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Setup;
using Object = UnityEngine.Object;

public class ManagersTests
{
    static List<string> Played => AudioSource.played;
    static int Count(string name) => Engine.Live().Count(g => g.name == name);

    [Fact]
    public void JumpGaugeSlideAndLanding()
    {
        var c = InGame();
        Assert.Empty(Played); // the landing at spawn
        var fill = UIGameManager.Instance.jumpSlideCustomButton.GetComponentInChildren<Image>();
        var slide = fill.transform.parent.GetComponentInChildren<Button>();
        Assert.Equal(0f, fill.fillAmount); // as the gauge, empty
        c.Jump();
        Assert.Equal(new[] { "player_jump" }, Played);
        // One jump adds 0.1 to the gauge, plays the jump sound and leaves two jump particles,
        // while the slide stays locked.
        Assert.Equal((0.1f, false, 2), (fill.fillAmount, slide.interactable, Count("JumpParticle(Clone)")));
        Engine.Seconds(2f);
        Assert.InRange(c.rigidbody2D.velocity.y, -5.3f, -4.9f); // the fall speed cap
        Engine.Seconds(0.5f);
        // Landing ends the jump and plays player_land.
        Assert.Equal((false, "player_land"), (c.isJump, Played.Last()));
        PlayerController.Instance.jumpGauge = 9; // as after nine jumps
        c.Jump();
        // The tenth jump fills the gauge to 1 and unlocks the slide; the four sounds are two jumps
        // and two landings.
        Assert.Equal((1f, true), (fill.fillAmount, slide.interactable));
        Engine.Seconds(2.5f);
        Assert.Equal(4, Played.Count);
    }

    [Fact]
    public void AttackEffectsByWeaponClassAndDragonModeSetOnEnable()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        InventoryManager.Instance.myData.selectWeaponKey = 3; // the player's pick, kept from the loader: class S
        Engine.LoadScene(Scenes.InGame);
        Engine.Frames(2);
        var c = Object.FindObjectOfType<Character>();
        var hero = c.GetComponentInChildren<HeroAttackSync>();
        // The selected weapon is parented to the character.
        Assert.Same(c.transform, PlayerController.Instance.myWeapon.transform.parent);
        Vector3 start = CameraFollow.Instance.transform.localPosition;
        hero.AttackEffect02();
        Engine.Frames(1);
        // The class S attack02 effect is scaled to 1.8 and adds one dragon with the tiger sound,
        // and the camera shakes.
        Assert.Equal(Vector3.one * 1.8f, hero.transform.Find("attack02Src(Clone)").localScale);
        Assert.Equal((1, "tiger"), (Count("dragonEffect(Clone)"), Played.Single()));
        Assert.NotEqual(start, CameraFollow.Instance.transform.localPosition);
        InventoryManager.Instance.myData.selectWeaponKey = 0; // class C, no dragon
        var weapon = c.GetComponent<CharacterWeapon>();
        // Turning CharacterWeapon off and on reapplies the weapon on enable; with key 0 the same
        // attack adds no dragon and no sound.
        weapon.enabled = false;
        weapon.enabled = true;
        hero.AttackEffect02();
        Assert.Equal((0, 1, 1), (PlayerController.Instance.myWeapon.weaponData.key, Count("dragonEffect(Clone)"), Played.Count));
    }

    [Fact]
    public void FireworksLaunchAndBurstWithSounds()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        Engine.Seconds(1.6f); // the lobby loads at 1.5 s
        // The lobby fireworks first play fireworks_ready, then one of four bomb sounds, then
        // launch again.
        Assert.Equal(new[] { "fireworks_ready" }, Played);
        Engine.Seconds(0.6f);
        Assert.Matches("^fireworks_bomb[1-4]$", Played[1]);
        Engine.Seconds(1.1f);
        Assert.True(Played.Count(n => n == "fireworks_ready") >= 2);
    }

    [Fact]
    public void CostumeSavedAndPreviewHatHiddenShieldKept()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.LoadScene(Scenes.Loader);
        var saved = PlayerInfo.Instance.myData; // all Knight
        // Every enum field of PlayerData is set to 1, the Knight value going by the sprites
        // checked next.
        foreach (var f in typeof(PlayerData).GetFields().Where(f => f.FieldType.IsEnum)) f.SetValue(saved, Enum.ToObject(f.FieldType, 1));
        Engine.Seconds(1.6f); // the lobby
        var cc = Object.FindObjectOfType<CharacterCostume>();
        Assert.All(cc.GetComponentsInChildren<CostumePart>(), p => Assert.EndsWith("_Knight", p.GetComponent<SpriteRenderer>().sprite.name));
        cc.HeadRefresh(ECostumeHead.Basic);
        cc.PantsRefresh(ECostumePants.Basic);
        cc.HatRefresh(ECostumeHat.None);
        cc.ShieldRefresh(ECostumeShield.None);
        string Part(string n) => cc.transform.Find(n).GetComponent<SpriteRenderer>().sprite.name;
        // Head and pants follow Basic and the body stays Knight; the shield stays Knight although
        // None is passed, while None hides the hat.
        Assert.Equal(("head_Basic", "right_leg1_Basic", "body_Knight", "shield_Knight"), (Part("head"), Part("rightLeg1"), Part("body"), Part("shield")));
        Assert.False(cc.transform.Find("hat").gameObject.activeSelf);
    }

    [Fact]
    public void GhostOffStopsTheAxeTrail()
    {
        InGame();
        var first = Engine.Live().First(g => g.name == "Ghost").GetComponent<SpriteRenderer>();
        Assert.True(Count("Ghost") >= 2 && first.color.a < 1); // fading copies
        // After GhostOff no copies are made, and the existing ones are gone within 0.4 s.
        UnityEngine.Object.FindObjectOfType<AxeGhostTemp>().GhostOff();
        Engine.Seconds(0.4f);
        Assert.Equal(0, Count("Ghost"));
    }
}
