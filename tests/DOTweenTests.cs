using UnityEngine;
using Xunit;

public class DOTweenTests
{
    [Fact]
    public void TutorialPanelFadesInAndGrows()
    {
        Engine.Reset();
        CanvasGroup group = null;
        Transform content = null;
        Engine.Build(() =>
        {
            var panel = new GameObject("panel");
            group = panel.AddComponent<CanvasGroup>();
            content = new GameObject("content").transform;
            content.SetParent(panel.transform);
            var tutorial = panel.AddComponent<TutorialIngameComplete>();
            Engine.Set(tutorial, "canvasGroup", group);
            Engine.Set(tutorial, "contentTrans", content);
        });

        Engine.Frames(4);
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        Assert.Equal(Vector3.zero, content.localScale);
        Engine.Seconds(0.3f);
        Assert.Equal(1f, group.alpha, 3);
        Assert.InRange(content.localScale.x, 0.01f, 0.99f);
        Engine.Seconds(0.4f);
        Assert.Equal(1f, content.localScale.x, 3);
    }
}
