/*
 * Activates the tutorial-complete panel and checks its tweens: within 0.3 s its canvas group fades
 * fully in, while the content scale, zero at first, has only started to grow and reaches 1 some
 * 0.4 s later.
 */
using UnityEngine;
using Xunit;

public class DOTweenTests
{
    [Fact]
    public void TutorialPanelFadesInAndGrows()
    {
        Setup.InGame();
        Transform panel = UIGameManager.Instance.transform.Find("TutorialComplete");
        var group = panel.GetComponent<CanvasGroup>();
        Transform content = panel.Find("Content");
        panel.gameObject.SetActive(true);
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
