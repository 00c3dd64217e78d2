/*
 * A boss Building that runs a pattern on a hit when no pattern is running and the first floor's
 * health fraction is at or below targetRatio. The pattern turns off gravity, ramps the boss's
 * upward velocity over 0.2 s and stops it. It then spawns three FloorPoison objects and releases
 * them one at a time. At the end it lowers targetRatio below the current health, restores physics
 * and the saved gravity scale, and clears isSkilling so the next threshold can trigger.
 * BeforeDestroy pays a random diamond reward.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BuildingBossSubmarine : Building
{
    private bool isStop = false;


    /// <summary>
    /// Holds the gravity scale saved at the start of the pattern, which is restored at its end.
    /// </summary>
    float prevGravityScale;

    [SerializeField] GameObject poisonBuildSrc;

    [SerializeField] Transform spawnPosTrans;

    /// <summary>
    /// This is set before the coroutine starts and cleared only at its end, so hits during the
    /// pattern are ignored.
    /// </summary>
    bool isSkilling ;

    /// <summary>
    /// The first pattern starts at 85% health, and later thresholds step down by 0.25: 0.6, 0.35
    /// and then 0.1.
    /// </summary>
    float targetRatio = 0.85f;

    float decreaseTargetRatio = 0.25f;


    /// <summary>
    /// Spawns the object at scale zero, kinematic and still, so it hangs until it is released. Its
    /// gravityScale of 1.5 applies once it falls.
    /// </summary>
    void PatternBomb(out Transform bombTrans)
    {
        GameObject tmpFloor = Instantiate(poisonBuildSrc, spawnPosTrans.position, Quaternion.identity);
        tmpFloor.transform.localScale = Vector3.zero;

        FloorPoison tmpBuilding = tmpFloor.GetComponent<FloorPoison>();
        tmpBuilding.GetComponent<Rigidbody2D>().isKinematic = true;
        tmpBuilding.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        tmpBuilding.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        bombTrans = tmpFloor.transform;
    }



    protected override void BeforeDestroy()
    {
        // Random.Range with int bounds excludes the max, so the reward is 35 to 44 diamonds.
        int tmpDiamond = Random.Range(35 , 45);
        PlayerInfo.Instance.AddDiamond(tmpDiamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(tmpDiamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }



    public override void AfterHit()
    {
        if (floorList.Count>0)
        {
            if (!isSkilling)
            {
                float tmpPercentage = (floorList[0].nowHp * (BigInteger)100 / floorList[0].maxHp).IntValue() / 100f;

                if (tmpPercentage <= targetRatio)
                {
                    PartternStart();
                }
            }
        }
    }

    void PartternStart()
    {
        isSkilling = true;
        StartCoroutine(PartternCoroutine());
    }
    


    IEnumerator PartternCoroutine()
    {
        // Gravity is zeroed as well as the body made kinematic, and both are restored only after
        // the whole pattern.
        prevGravityScale = rigidbody2D.gravityScale;
        rigidbody2D.gravityScale = 0;

        // The y velocity goes linearly from its current value to 20 over 0.2 s, one step per
        // physics tick. With a 0.02 s step that is about 10 ticks, and the last step sets exactly
        // 20.
        float startVelocity = rigidbody2D.velocity.y;
        float endVelcocity = 20;
        float totalTime = 0;
        float duration = 0.2f;
        rigidbody2D.isKinematic = true;
        WaitForFixedUpdate tmpWaitForFixed = new WaitForFixedUpdate();

        //Lerping velocity
        while (true)
        {
            totalTime += Time.fixedDeltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);
            rigidbody2D.velocity = new Vector2(0, Mathf.Lerp(startVelocity, endVelcocity, ratio));
            if (ratio >= 1)
            {
                break;
            }

            yield return tmpWaitForFixed;
        }

        // The boss stops dead after the ramp, then pauses for 0.2 s.
        rigidbody2D.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.2f);

        // Three drops come 2 s apart. Each grows for 0.4 s and falls 1.2 s after it spawns. If it
        // was destroyed in the meantime, Unity's null check skips it.
        for (int i = 0; i < 3; i++)
        {
            PatternBomb(out Transform bombTrans);
            bombTrans.DOScale(1, 0.4f);

            yield return new WaitForSeconds(1.2f);
            if (bombTrans != null)
            {
                bombTrans.GetComponent<Rigidbody2D>().isKinematic = false;
            }
            yield return new WaitForSeconds(0.8f);
        }

        float tmpPercentage = (floorList[0].nowHp * (BigInteger)100 / floorList[0].maxHp).IntValue() / 100f;

        // From 0.85 with health 0.5, the threshold goes to 0.6 and then to 0.35, so the next
        // pattern waits until health is 35%.
        if (tmpPercentage <= targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            Debug.Log(targetRatio);
            while (tmpPercentage <= targetRatio)
            {
                Debug.Log(targetRatio);
                targetRatio -= decreaseTargetRatio;
                yield return null;
            }
        }

        isSkilling = false;
        rigidbody2D.isKinematic = false;
        rigidbody2D.gravityScale = prevGravityScale;
    }

}
