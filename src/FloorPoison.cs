using UnityEngine;

/// <summary>
/// The submarine's poison block: landing on the player hurts the player, as the vine does.
/// </summary>
public class FloorPoison : Building
{
    public override void AfterBounce()
    {
        UIGameManager.Instance.HitCharacter();
        UIGameManager.Instance.HitBloodScreen();
        GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
    }
}
