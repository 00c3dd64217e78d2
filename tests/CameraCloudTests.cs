/*
 * Checks CameraFollow in both update modes, its zoom tween and the drifting clouds. Rig builds a
 * target at the origin and a rig at (0, 5, -10) with a camera child. The rig therefore starts at
 * height 5 with an offset of (0, 5, -10) from the target, and two frames pass before both are
 * returned.
 */
using UnityEngine;
using Xunit;

public class CameraCloudTests
{
    private static (Transform target, CameraFollow follow) Rig(bool fixedUpdate)
    {
        Engine.Reset();
        Transform target = null;
        CameraFollow follow = null;
        Engine.Build(() =>
        {
            target = new GameObject("player").transform;
            var rig = new GameObject("rig");
            rig.transform.position = new Vector3(0, 5, -10);
            new GameObject("camera").AddComponent<Camera>().transform.SetParent(rig.transform);
            follow = rig.AddComponent<CameraFollow>();
            follow.isFixedUpdate = fixedUpdate;
            follow.targetTrans = target;
        });
        Engine.Frames(2);
        return (target, follow);
    }

    [Fact]
    public void FixedUpdateModeKeepsTheCameraBetweenItsOffsetsAndAboveItsStart()
    {
        var (target, follow) = Rig(true);
        // Follow moves the target to y, steps one frame and returns the rig's height.
        float Follow(float y)
        {
            target.position = new Vector3(0, y, 0);
            Engine.Frames(1);
            return follow.transform.position.y;
        }
        Assert.Equal(11f, Follow(10f), 3);  // too close above the target: pushed up to the minimum gap
        Assert.Equal(11f, Follow(8f), 3);   // between the two offsets: stays
        Assert.Equal(8f, Follow(3f), 3);    // too far above: pulled down to the start offset
        Assert.Equal(5f, Follow(-20f), 3);  // never below the start height
    }

    [Fact]
    public void LateUpdateModeKeepsTheRigidOffset()
    {
        var (target, follow) = Rig(false);
        target.position = new Vector3(3, -20, 0);
        Engine.Frames(1);
        // Without the fixed-update rules, the rig keeps the starting offset exactly, follows x and
        // goes below its start height: (3, -20, 0) plus (0, 5, -10).
        Assert.Equal(new Vector3(3, -15, -10), follow.transform.position);
    }

    [Fact]
    public void CameraZoomsInAndReturns()
    {
        var (target, follow) = Rig(true);
        Camera cam = follow.GetComponentInChildren<Camera>();
        cam.orthographicSize = 8;
        // The zoom takes the orthographic size from 8 to 7 and the rig down to 3.5 within 0.3 s.
        follow.CameraZoomIn();
        Engine.Seconds(0.2f);
        Assert.InRange(cam.orthographicSize, 7.01f, 7.99f);
        Engine.Seconds(0.1f);
        Assert.Equal(7f, cam.orthographicSize, 3);
        Assert.Equal(3.5f, follow.transform.position.y, 3);

        // Back before the zoom ends: the zoom is killed, not completed.
        follow.CameraZoomIn();
        Engine.Frames(3);
        // CameraIdentity restores size 8 and height 5 within 0.15 s.
        follow.CameraIdentity();
        Engine.Seconds(0.15f);
        Assert.Equal(8f, cam.orthographicSize, 3);
        Assert.Equal(5f, follow.transform.position.y, 3);

        // Following resumes once the return tween completes.
        target.position = new Vector3(0, 5, 0);
        Engine.Frames(1);
        // The target at 5 plus the one-unit minimum gap seen in the fixed-update test gives 6.
        Assert.Equal(6f, follow.transform.position.y, 3);
    }

    [Fact]
    public void CloudsDriftLeftAtTheirSpeedsAndWrapAround()
    {
        // The clouds come from the in-game scene, and clouds[0] starts at x -0.3.
        Setup.InGame();
        CloudInfo[] clouds = Object.FindObjectOfType<Cloud>().clouds;
        Assert.Equal(-0.3f, clouds[0].myTrans.position.x, 3);
        Transform fast = clouds[2].myTrans;
        fast.position = new Vector3(-7.5f, 2, 0);
        // Within one second the cloud placed at -7.5 has wrapped round to 7.8 and kept its y.
        Engine.Seconds(1f);
        Assert.Equal(7.8f, fast.position.x, 3);
        Assert.Equal(2f, fast.position.y, 3);
    }
}
