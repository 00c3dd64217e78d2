using UnityEngine;
using Xunit;

public class DOTweenTests
{
    [Fact]
    public void CameraZoomsInAndReturns()
    {
        Engine.Reset();
        Transform player = null;
        Camera cam = null;
        CameraFollow follow = null;
        Engine.Build(() =>
        {
            player = new GameObject("player").transform;
            var rig = new GameObject("rig");
            rig.transform.position = new Vector3(0, 3, -10);
            cam = new GameObject("camera").AddComponent<Camera>();
            cam.transform.SetParent(rig.transform);
            cam.orthographicSize = 8;
            follow = rig.AddComponent<CameraFollow>();
            follow.isFixedUpdate = true;
            follow.targetTrans = player;
        });
        Engine.Frames(2);

        follow.CameraZoomIn();
        Engine.Seconds(0.2f);
        Assert.InRange(cam.orthographicSize, 7.01f, 7.99f);
        Engine.Seconds(0.1f);
        Assert.Equal(7f, cam.orthographicSize, 3);
        Assert.Equal(1.5f, follow.transform.position.y, 3);

        // Back before the zoom ends: the zoom is killed, not completed.
        follow.CameraZoomIn();
        Engine.Frames(3);
        follow.CameraIdentity();
        Engine.Seconds(0.15f);
        Assert.Equal(8f, cam.orthographicSize, 3);
        Assert.Equal(3f, follow.transform.position.y, 3);

        // Following resumes once the return tween completes.
        player.position = new Vector3(0, 5, 0);
        Engine.Frames(1);
        Assert.Equal(6f, follow.transform.position.y, 3);
    }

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
