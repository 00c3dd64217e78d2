/*
 * A boss Building that falls in, then Fixed_Update stops it once its first floor reaches y 8 and
 * parks it at targetY. After that, a hit can start a pattern when no pattern is running and the
 * first floor's health fraction is at or below targetRatio. The first pattern lays twelve eggs,
 * and every later one is a fast dive. The dive ends in AfterBounce, which lowers targetRatio below
 * the current health and floats the boss back up. isSkilling keeps patterns from overlapping, and
 * BeforeDestroy pays a random diamond reward.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Sky boss. It falls in, then parks at targetY. The first health threshold lays eggs, later ones dive.
/// </summary>
public class BuildingBossEagle : Building
{
    /// <summary>
    /// This is set once the fall is halted and is never cleared. Until then, AfterHit ignores hits
    /// and Fixed_Update keeps checking the height.
    /// </summary>
    private bool isStop = false;


    float prevGravityScale;

    /// <summary>
    /// Start takes this from the first floor's children. The Skill and SkillOver states are played
    /// on it.
    /// </summary>
    Animator eagleAnim;

    [SerializeField] GameObject eggSrc;

    [SerializeField] Transform spawnPosTrans;

    /// <summary>
    /// This is true while a pattern runs, and AfterHit starts nothing while it is set. The egg
    /// coroutine clears it when it finishes, and a dive clears it when the boss bounces.
    /// </summary>
    bool isSkilling;
    /// <summary>
    /// This is set after the first pattern starts, so only the first threshold crossing lays eggs.
    /// </summary>
    bool isEggLaid;

    /// <summary>
    /// When set, the next bounce ends a dive instead of being an ordinary landing.
    /// </summary>
    bool isDropDown = false;

    float targetY = 4.0f;

    /// <summary>
    /// A pattern starts at or below this health fraction. Only dives lower it, so a hit after the
    /// eggs finish, with health still at or below it, starts a dive.
    /// </summary>
    float targetRatio = 0.9f;

    float decreaseTargetRatio = 0.2f;

    private void Start()
    {
        // This needs floorList to already hold at least one floor with an Animator below it.
        eagleAnim = floorList[0].GetComponentInChildren<Animator>();
    }

    protected override void BeforeDestroy()
    {
        // Random.Range with int bounds excludes the max, so the reward is 45 to 54 diamonds. The
        // same roll is both added to the player and shown by the UI.
        int tmpDiamond = Random.Range(45, 55);
        PlayerInfo.Instance.AddDiamond(tmpDiamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(tmpDiamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }

    protected override void Fixed_Update()
    {
        if (isStop)
            return;

        if (floorList.Count > 0)
        {
            // Once the first floor is at y 8 or lower, the boss tweens down to targetY (4) over
            // 0.4 s.
            if (floorList[0].transform.position.y <= 8)
            {
                // StartCoroutine runs this body up to its only yield at once, so the velocity is
                // zeroed before isStop is set.
                StartCoroutine(DeleteGravityVelocity());
                isStop = true;
            }
        }
    }



    public override void AfterBounce()
    {
        if (!isDropDown)
        {
            // A bounce that does not end a dive just pins the boss in place: it becomes kinematic
            // with zero velocity.
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
        }
        else
        {
            isDropDown = false;
            isSkilling = false;

            // This is nowHp*100/maxHp as an int, divided by 100f. For example, 450 of 1000 gives
            // 45, which becomes 0.45.
            float tmpPercentage = (floorList[0].nowHp * (BigInteger)100 / floorList[0].maxHp).IntValue() / 100f;
            
            if (tmpPercentage <= targetRatio)
            {
                // This steps down by 0.2 until the threshold is below the current health. From 0.9
                // with health 0.45 it goes 0.7, then 0.5, then 0.3.
                targetRatio -= decreaseTargetRatio;

                while (tmpPercentage <= targetRatio)
                {
                    Debug.Log(targetRatio);
                    targetRatio -= decreaseTargetRatio;
                }
            }

            // While kinematic, the tween moves the transform straight back up to targetY over 0.6
            // s.
            this.transform.DOMoveY(targetY, 0.6f);
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;

          
            eagleAnim.Play("SkillOver");
        }
    }


    IEnumerator DeleteGravityVelocity()
    {
        this.rigidbody2D.velocity = Vector2.zero;
        this.rigidbody2D.isKinematic = true;
        this.transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }

    /// <summary>
    /// Spawns an egg at scale zero, kinematic and still, so it hangs until it is released.
    /// AllSetHp(1) sets its HP, and gravityScale 2 applies once it falls.
    /// </summary>
    void EggSpawn(out Transform bombTrans)
    {
        GameObject tmpFloor = Instantiate(eggSrc, spawnPosTrans.position, Quaternion.identity);
        tmpFloor.transform.localScale = Vector3.zero;

        Building tmpBuilding = tmpFloor.GetComponent<Building>();
        tmpBuilding.GetComponent<Rigidbody2D>().isKinematic = true;
        tmpBuilding.GetComponent<Rigidbody2D>().gravityScale = 2f;
        tmpBuilding.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        tmpBuilding.AllSetHp(1);
        bombTrans = tmpFloor.transform;
    }

    /// <summary>
    /// Plays Skill and waits 1.2 s, then spawns 12 eggs 0.5 s apart, about 7.2 s in all. Each egg
    /// grows for 0.4 s and drops 0.3 s after it spawns.
    /// </summary>
    IEnumerator PatternSpawnEggCoroutine()
    {
        isSkilling = true;

        rigidbody2D.isKinematic = true;
        eagleAnim.Play("Skill");
        yield return new WaitForSeconds(1.2f);

        for (int i = 0; i < 12; i++)
        {
            EggSpawn(out Transform eggTrans);
            eggTrans.DOScale(1, 0.4f);

            yield return new WaitForSeconds(0.3f);
            // The egg may already be broken while it hangs. Unity's null check catches that
            // before its Rigidbody is touched.
            if (eggTrans != null)
            {
                eggTrans.GetComponent<Rigidbody2D>().isKinematic = false;
            }
            yield return new WaitForSeconds(0.2f);
        }

        eagleAnim.Play("SkillOver");
        isSkilling = false;

    }

    public override void AfterHit()
    {
        // Hits that land before the fall has stopped never start a pattern.
        if (!isStop)
            return;

        if (floorList.Count > 0)
        {
            if (!isSkilling)
            {
                Debug.Log("여기에 또 들어오면 안됨");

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
        // The first call lays eggs, and every later call dives. isEggLaid is set after
        // StartCoroutine has already run the coroutine up to its first yield.
        StartCoroutine(isEggLaid ? PartternCoroutine() : PatternSpawnEggCoroutine());
        isEggLaid = true;

    }

    /// <summary>
    /// For the 1.2 s windup the boss stays kinematic and drifts down at 0.2. It then turns physics
    /// on, sets limitVelocity to 50 and shoots down at 50. isDropDown stays set, so the next bounce
    /// finishes the pattern.
    /// </summary>
    IEnumerator PartternCoroutine()
    {
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector3.up * -0.2f;
        eagleAnim.Play("Skill");
        yield return new WaitForSeconds(1.2f);

        isDropDown = true;
        limitVelocity = 50;
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = Vector3.up * -50f;
    }


}
