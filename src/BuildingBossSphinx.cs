/*
 * A boss Building that starts a pattern on a hit when no pattern is running and the first floor's
 * health fraction is at or below targetRatio. The first crossing starts a timed phase. The boss
 * parks at targetY, fades spriteRenderer 0 out and 1 to half, waits 9 s and then until no dive is
 * active, and restores the sprites. Every later crossing, including one during that window, starts
 * a dive. The dive's bounce lowers targetRatio and hides spriteRenderer 2 again. BeforeDestroy
 * pays a random diamond reward.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BuildingBossSphinx : Building
{
    private bool isStop = false;


    float prevGravityScale;


    [SerializeField] Sprite originalSphinxSprite;
    [SerializeField] Sprite goldSphinxSprite;
    [SerializeField] Sprite invinsibleSphinxSprite;

    bool isSkilling;

    /// <summary>
    /// This is set when the first pattern starts and is never cleared, so the fade phase runs only
    /// once.
    /// </summary>
    bool isInvinsible;

    bool isDropDown = false;

    /// <summary>
    /// This is true from the start of a dive until its bounce. AfterBounce ignores bounces while it
    /// is false, and the fade phase waits for it to clear.
    /// </summary>
    bool isDownSkill = false;

    float targetY = 7f;

    /// <summary>
    /// The first pattern starts at 90% health, and each finished dive steps the threshold down by
    /// 0.2.
    /// </summary>
    float targetRatio = 0.9f;

    float decreaseTargetRatio = 0.2f;

    private void Start()
    {
    }

    protected override void BeforeDestroy()
    {
        // Random.Range with int bounds excludes the max, so the reward is 55 to 64 diamonds.
        int tmpDiamond = Random.Range(55, 65);
        PlayerInfo.Instance.AddDiamond(tmpDiamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(tmpDiamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }

    protected override void Fixed_Update()
    {
    }



    public override void AfterBounce()
    {
        if (isDownSkill)
        {
            // A bounce during the dive windup, before launch, pins the boss kinematic and still.
            if (!isDropDown)
            {
                rigidbody2D.isKinematic = true;
                rigidbody2D.velocity = Vector2.zero;
            }
            else
            {
                isDropDown = false;
                isSkilling = false;

                float tmpPercentage = (floorList[0].nowHp * (BigInteger)100 / floorList[0].maxHp).IntValue() / 100f;

                // The threshold steps down past the current health. From 0.9 with health 0.6 it
                // goes 0.7, then 0.5.
                if (tmpPercentage <= targetRatio)
                {
                    targetRatio -= decreaseTargetRatio;

                    while (tmpPercentage <= targetRatio)
                    {
                        Debug.Log(targetRatio);
                        targetRatio -= decreaseTargetRatio;
                    }
                }

                // The boss rises back to targetY over 0.6 s, and spriteRenderer 2 fades out over
                // 0.3 s, undoing the fade-in from the dive's start.
                this.transform.DOMoveY(targetY, 0.6f);

                isDownSkill = false;
                floorList[0].spriteRenderer[2].DOColor(new Color(1f, 1f, 1f, 0f), 0.3f);
            }
        }
    }


    IEnumerator DeleteGravityVelocity()
    {
        this.rigidbody2D.velocity = Vector2.zero;
        this.rigidbody2D.isKinematic = true;
        this.transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }



    public override void AfterHit()
    {
        if (floorList.Count > 0)
        {
            // A hit while no pattern runs, with health at or below targetRatio, starts the next
            // pattern.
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
        if (!isInvinsible)
        {
            StartCoroutine(PatternInvinsibleCoroutine());
        }
        else
        {
            StartCoroutine(PartternCoroutine());
        }

    }

    /// <summary>
    /// The boss goes kinematic and tweens to targetY over 0.6 s, and spriteRenderer 2 fades in from
    /// 0.8 s to 1.1 s. It then drifts down at 0.2 for 0.3 s before launching at 50 with physics on.
    /// </summary>
    IEnumerator PartternCoroutine()
    {
        isDownSkill = true;
        isSkilling = true;

        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);
        floorList[0].spriteRenderer[2].DOColor(new Color(1f, 1f, 1f, 1f), 0.3f).SetDelay(0.8f);
        yield return new WaitForSeconds(1.1f);
        rigidbody2D.velocity = Vector3.up * -0.2f;
        yield return new WaitForSeconds(0.3f);

        isDropDown = true;
        limitVelocity = 50;
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = Vector3.up * -50f;
    }


    /// <summary>
    /// For 2 s the boss is kinematic at targetY while sprites 0 and 1 cross-fade between 0.7 s and
    /// 1.5 s. For the next 7 s, physics is on and dives may start. After that, the reverse fade
    /// runs with another 2 s lockout.
    /// </summary>
    IEnumerator PatternInvinsibleCoroutine()
    {
        isInvinsible = true;
        isSkilling = true;
        isInvinsible = true;
        Debug.Log("스킬 시작함");
        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;

        floorList[0].spriteRenderer[0].DOColor(new Color(1f, 1f, 1f, 0f), 0.8f).SetDelay(0.7f);
        floorList[0].spriteRenderer[1].DOColor(new Color(1f, 1f, 1f, 0.5f), 0.8f).SetDelay(0.7f);

        yield return new WaitForSeconds(2.0f);
        rigidbody2D.isKinematic = false;
        isSkilling = false;

        yield return new WaitForSeconds(7f);

        // Waits for any dive started during the window, windup included, to bounce before
        // restoring, so the two patterns do not overlap.
        yield return new WaitUntil(() => isDownSkill == false);

        // New patterns are blocked again during the 2 s restore.
        isSkilling = true;
        transform.DOMoveY(targetY, 0.6f);
        
   
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;

        floorList[0].spriteRenderer[0].DOColor(new Color(1f, 1f, 1f, 1f), 0.8f).SetDelay(0.7f);

        floorList[0].spriteRenderer[1].DOColor(new Color(1f, 1f, 1f, 0f), 0.8f).SetDelay(0.7f);

  

        yield return new WaitForSeconds(2.0f);
        rigidbody2D.isKinematic = false;
        isSkilling = false;

        yield break;
    }
}
