/*
 * Runs the train boss. When its first floor's HP ratio falls to a threshold, the boss rises to a
 * set height, plays an attack and then drops fast, and the bounce that ends the drop closes the
 * skill and lowers the threshold. AfterHit starts the skill, PartternCoroutine drives it and
 * AfterBounce finishes it, with the three flags below shared between them. Destroying the boss
 * pays out diamonds.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BuildingBossTrain : Building
{
    private bool isStop;
    private float prevGravityScale;
    private Animator anim;
    /// <summary>
    /// Blocks AfterHit from starting another skill until the current drop has bounced.
    /// </summary>
    private bool isSkilling;
    private float targetY = 7.0f;
    /// <summary>
    /// Set only for the fast fall, so AfterBounce can tell a bounce during the wind-up from the
    /// landing of the drop.
    /// </summary>
    private bool isDropDown;
    /// <summary>
    /// HP fraction at or below which the next skill fires; it moves down in steps of
    /// decreaseTargetRatio.
    /// </summary>
    private float targetRatio = 0.9f;
    private float decreaseTargetRatio = 0.15f;
    private bool isDownSkill;

    private void Start()
    {
        anim = floorList[0].GetComponentInChildren<Animator>();
    }
    protected override void BeforeDestroy()
    {
        // The int overload of Range excludes its max, so the payout is 65 to 74.
        int diamond = Random.Range(65, 75);
        PlayerInfo.Instance.AddDiamond(diamond, true, 1.6f, 0.6f);

        //연출 효과
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(diamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }
    protected override void Fixed_Update()
    {

    }

    public override void AfterBounce()
    {
        if (!isDownSkill)
            return;

        if(!isDropDown)
        {
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
        }
        else
        {
            isDropDown = false;
            isSkilling = false;
            // Ratio from 0 to 1 with four decimals, e.g. 4321/10000 HP gives 0.4321.
            float checkRatio = (floorList[0].nowHp * 10000 / floorList[0].maxHp).IntValue() / 10000f;
            if (checkRatio <= targetRatio)
            {
                // The threshold is stepped below the current ratio so the same HP cannot start the
                // skill again: at ratio 0.62 with target 0.9 it goes to 0.75, then 0.60, and stops
                // there because 0.62 > 0.60.
                targetRatio -= decreaseTargetRatio;
                while (checkRatio <= targetRatio)
                {
                    Debug.Log(targetRatio);
                    targetRatio -= decreaseTargetRatio;
                }
            }
            transform.DOMoveY(targetY, 0.6f);
            isDownSkill = false;
            anim.CrossFade("Idle", 0.3f);
        }
    }

    private IEnumerator DeleteGravityVelocity()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }
    public override void AfterHit()
    {
        // Only the first floor's HP is checked, and the threshold is not lowered here; AfterBounce
        // lowers it after the drop.
        if(floorList.Count > 0 && !isSkilling)
        {
            Debug.Log("여기에 또 들어오면 안됨");
            float checkRatio = (floorList[0].nowHp * 10000 / floorList[0].maxHp).IntValue() / 10000f;
            if (checkRatio <= targetRatio)
            {
                PartternStart();
            }
        }
    }

    private void PartternStart()
    {
        StartCoroutine(PartternCoroutine());
    }

    private IEnumerator PartternCoroutine()
    {
        // These flags are set before the first yield, so they are already in place when
        // PartternStart returns.
        isDownSkill = true;
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);
        anim.CrossFade("Attack", 0.3f);
        yield return new WaitForSeconds(1.1f);
        rigidbody2D.velocity = Vector2.up * -0.2f;
        yield return new WaitForSeconds(0.3f);
        isDropDown = true;
        rigidbody2D.isKinematic = false;
        limitVelocity = 50.0f;
        rigidbody2D.velocity = Vector2.up * -50f;
    }
}
