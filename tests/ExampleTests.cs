using System.Linq;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void InGameSceneDropsTheCharacterOntoTheFloorLineAndSpawnsTheStagesFirstBuilding()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.InGame);
        Engine.Seconds(1f);
        Assert.Equal(-2.9f, PlayerController.Instance.transform.position.y, 3);
        Assert.Equal(StageForestInfo.Instance.bgColor, Camera.main.backgroundColor);
        Building first = Object.FindObjectsOfType<Building>().Single();
        Assert.Equal("WoodBuilding(Clone)", first.name);
        Assert.DoesNotContain(Engine.Logs, log => log.Contains("Exception"));
    }
}
