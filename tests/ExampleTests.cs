/*
 * Walks the forest's first building from its spawn to its destruction, and checks the jump-ready,
 * in-air and dance poses. The character starts on the floor line at y -2.9. Each floor takes three
 * attacks, each an Attack call followed by the hero's attack effect, and only the third one adds
 * the break sound and sends the wood particles to where the floor was.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Setup;

public class ExampleTests
{
    [Fact]
    public void TheFirstBuildingLandsOverThePlayerAttacksBreakItFloorByFloorAndTheNextFollows()
    {
        Character character = InGame();
        Assert.Equal(-2.9f, character.transform.position.y, 3);
        Assert.Equal(StageForestInfo.Instance.bgColor, Camera.main.backgroundColor);
        Building building = Object.FindObjectsOfType<Building>().Single();
        Assert.Equal("WoodBuilding(Clone)", building.name);
        Engine.Seconds(4f); // landed on the ground
        Assert.Equal(-4.4f, building.transform.position.y, 3);
        // Landing stops the building and plays building_down, the only sound so far.
        Assert.Equal((0f, "building_down"), (building.rigidbody2D.velocity.y, AudioSource.played.Single()));
        var hero = character.GetComponentInChildren<HeroAttackSync>();
        var wood = Engine.Live().Single(g => g.name == "woodParticle").GetComponent<ParticleSystem>();
        foreach (Floor floor in building.floorList.ToList())
        {
            character.Jump(); // refused inside the building
            Assert.Equal((false, Vector2.zero), (character.isJump, character.rigidbody2D.velocity));
            Vector3 at = floor.transform.position;
            foreach (string broken in new[] { "", "", " wood_break1" })
            {
                Assert.True(floor);
                AudioSource.played.Clear();
                character.Attack();
                hero.AttackEffect01();
                Engine.Frames(1);
                // Each attack plays one of two weapon sounds and then one of three hit sounds.
                Assert.Matches("^player_weapon[12] wood_hit[123]" + broken + "$", string.Join(" ", AudioSource.played));
                Engine.Seconds(0.5f); // the effect's lifetime
            }
            Assert.True(!floor && wood.particleCount > 0 && wood.transform.position == at);
        }
        // After the last floor the building is gone, the player is no longer inside it and the
        // Mushroom follows; no attack object and no exception is left behind.
        Assert.False(building || character.isCrossBuilding);
        Assert.Equal("Mushroom(Clone)", Object.FindObjectsOfType<Building>().Single().name);
        Assert.DoesNotContain(Engine.Live(), g => g.name.StartsWith("attack"));
        Assert.DoesNotContain(Engine.Logs, log => log.Contains("Exception"));
        var effects = hero.GetComponent<EffectController>();
        effects.IdleAttackEffect();
        effects.Attack01Effect();
        effects.Attack02Effect();
        effects.Attack03Effect();
        // Each of the four effect calls leaves one unparented copy at the effect controller's
        // position.
        Assert.Equal(4, Engine.Live().Count(g => g.name.EndsWith("EffectObj(Clone)") && !g.transform.parent && g.transform.position == effects.transform.position));
    }

    [Fact]
    public void JumpReadyPosesThenTheCharacterHangsInTheAirAndDances()
    {
        Character character = InGame();
        Animator anim = character.GetComponentInChildren<Animator>();
        // JumpReady sets its flag, InAir clears it in favour of isJump, and CharacterDance enters
        // the Dance state.
        character.JumpReady();
        Assert.True(anim.GetBool("JumpReady"));
        character.InAir();
        Assert.True(character.isJump && anim.GetBool("isJump") && !anim.GetBool("JumpReady"));
        character.CharacterDance();
        Assert.Equal("Dance", anim.currentState);
    }
}
