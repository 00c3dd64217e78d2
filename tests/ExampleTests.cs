using System.Linq;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    private static Character InGame()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.InGame);
        Engine.Seconds(1f);
        return Object.FindObjectOfType<Character>();
    }

    [Fact]
    public void InGameSceneDropsTheCharacterOntoTheFloorLineAndSpawnsTheStagesFirstBuilding()
    {
        Character character = InGame();
        Assert.Equal(-2.9f, character.transform.position.y, 3);
        Assert.Equal(StageForestInfo.Instance.bgColor, Camera.main.backgroundColor);
        Building first = Object.FindObjectsOfType<Building>().Single();
        Assert.Equal("WoodBuilding(Clone)", first.name);
        Assert.DoesNotContain(Engine.Logs, log => log.Contains("Exception"));
    }

    [Fact]
    public void JumpReadyZoomsInThenTheCharacterHangsInTheAirAndDances()
    {
        Character character = InGame();
        Animator anim = character.GetComponentInChildren<Animator>();
        character.JumpReady();
        Engine.Seconds(0.3f);
        Assert.True(anim.GetBool("JumpReady"));
        Assert.Equal(7f, Camera.main.orthographicSize, 3);
        character.InAir();
        Assert.True(character.isJump && anim.GetBool("isJump") && !anim.GetBool("JumpReady"));
        character.CharacterDance();
        Assert.Equal("Dance", anim.currentState);
    }

    [Fact]
    public void CostumePartSetsItsSprite()
    {
        Transform head = InGame().transform.Find("head");
        var sprite = new Sprite();
        head.GetComponent<CostumePart>().SetCostume(sprite);
        Assert.Same(sprite, head.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void EffectControllerSpawnsItsEffectsWhereItStands()
    {
        Engine.Reset();
        EffectController effects = null;
        string[] fields = { "idleAttackEffectObj", "attack01EffectObj", "attack02EffectObj", "attack03EffectObj" };
        Engine.Build(() =>
        {
            effects = new GameObject("effects").AddComponent<EffectController>();
            effects.transform.position = new Vector3(1, 2, 0);
            foreach (string field in fields) Engine.Set(effects, field, Engine.Template(field));
        });
        effects.IdleAttackEffect();
        effects.Attack01Effect();
        effects.Attack02Effect();
        effects.Attack03Effect();
        Transform[] spawned = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(fields.Select(f => f + "(Clone)"), spawned.Select(t => t.name));
        Assert.All(spawned, t => Assert.True(t.parent == null && t.position == effects.transform.position));
    }
}
