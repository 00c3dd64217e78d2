/*
 * Controls the player body. On the ground it rests on a fixed floor line as a kinematic trigger,
 * and a jump turns it into a solid dynamic body pushed up by an impulse. FixedUpdate caps the fall
 * speed and snaps the body back to the floor, restoring the grounded state. Collisions briefly
 * borrow the other body's gravity scale. A shield bounce lifts the speed cap until the next
 * landing. Each jump also fills PlayerController's jump gauge and its UI slider.
 */
using System.Collections;
using UnityEngine;

public class Character : MonoBehaviour
{
    public bool isJump { get; private set; }
    public bool isShield { get; private set; }

    private Animator anim;

    [HideInInspector]
    public Transform transform;
    [HideInInspector]
    public Rigidbody2D rigidbody2D;
    [HideInInspector]
    public Collider2D collider2D;

    public bool isCrossBuilding;
    public bool isBuildingOnGround;

    private const float floorHeight = -2.9f;

    public System.Action jumpAction;

    [SerializeField]
    private GameObject jumpParticleSrc;

    /// <summary>
    /// Set by DownBounce to lift the fall speed cap; cleared on landing.
    /// </summary>
    [HideInInspector]
    public bool isShieldSuccess;
    private bool velocityZero;
    public float limitVelocity = 5.0f;
    public float jumpForcePower = 1500.0f;
    public float downForcePower = 500.0f;
    /// <summary>
    /// The first landing after load is silent, and every later one plays a sound.
    /// </summary>
    private bool randingFirstTimeDontSound = true;

    private void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<Collider2D>();
        transform = GetComponent<Transform>();
        isJump = false;
        isShield = false;
        collider2D.isTrigger = true;
    }

    public void Attack()
    {
        anim.SetTrigger("Attack");

        // The int overload of Range excludes its max, so this picks 0 or 1, one of two sounds.
        switch(Random.Range(0,2))
        {
            case 0:
                AudioManager.Instance.PlaySFX("player_weapon1");
                break;
            case 1:
                AudioManager.Instance.PlaySFX("player_weapon2");
                break;
        }
    }


    public void Jump()
    {
        if (isJump)
            return;
        
        isJump = true;
        anim.SetTrigger("Jump");
        anim.SetBool("isJump", isJump);
        anim.SetBool("JumpReady", false);
        StartCoroutine(JumpCorou());
    }

    public void JumpReady()
    {
        if (isJump)
            return;
      
        anim.SetBool("JumpReady", true);
        CameraFollow.Instance.CameraZoomIn();
    }

    /// <summary>
    /// It has only a final yield, so all of this runs at once inside the StartCoroutine call in
    /// Jump.
    /// </summary>
    private IEnumerator JumpCorou()
    {
        CameraFollow.Instance.CameraIdentity();
        // While crossing a building the jump is cancelled and the idle state is restored.
        if(isCrossBuilding)
        {
            anim.ResetTrigger("Jump");
            anim.Play("Idle");
            isJump = false;
            anim.SetBool("isJump", isJump);
        }
        else
        {
            AudioManager.Instance.PlaySFX("player_jump");
            Vector3 pos = transform.position;
            Object.Instantiate(jumpParticleSrc, pos, Quaternion.identity);
            anim.ResetTrigger("Jump");
            // Clearing the trigger and kinematic flags lets the impulse and collisions act on the
            // body.
            collider2D.isTrigger = false;
            rigidbody2D.isKinematic = false;
            rigidbody2D.AddForce(Vector2.up * jumpForcePower, ForceMode2D.Impulse);
            if (jumpAction != null)
                jumpAction();

            //게이지

            PlayerController.Instance.jumpGauge++;

            UIGameManager.Instance.jumpSlideCustomButton.SlideFillAmount((float)PlayerController.Instance.jumpGauge / PlayerController.Instance.jumpMaxGauge);

            // The slide turns on only when the gauge equals the max exactly.
            if (PlayerController.Instance.jumpGauge == PlayerController.Instance.jumpMaxGauge)
                UIGameManager.Instance.jumpSlideCustomButton.SlideOn();
        }
        yield return null;
    }

    /// <summary>
    /// Sets the jump state and animation without the isJump guard and without any force.
    /// </summary>
    public void InAir()
    {
        isJump = true;
        anim.SetTrigger("Jump");
        anim.SetBool("isJump", isJump);
        anim.SetBool("JumpReady", false);
    }

    public void ShieldOn()
    {
        isShield = true;
        anim.SetBool("Shield", isShield);
    }

    public void ShieldOff()
    {
        isShield = false;
        anim.SetBool("Shield", isShield);
    }


    private void FixedUpdate()
    {
        // Downward speed is clamped to limitVelocity unless a shield bounce is in progress.
        if (rigidbody2D.velocity.y < -limitVelocity && !isShieldSuccess)
        {
            rigidbody2D.velocity = Vector2.down * limitVelocity;
        }
        

        // After the snap, y equals floorHeight, so this block runs once per landing.
        if (transform.position.y < floorHeight)
        {
            if(!randingFirstTimeDontSound)
            {
                AudioManager.Instance.PlaySFX("player_land");
            }
            else
            {
                randingFirstTimeDontSound = false;
            }

            rigidbody2D.gravityScale = 1;
            rigidbody2D.velocity = Vector2.zero;
            rigidbody2D.isKinematic = true;
            Vector3 pos = transform.position;
            pos.y = floorHeight;
            transform.position = pos;
            anim.ResetTrigger("Jump");
            anim.Play("Landing");

            Instantiate(jumpParticleSrc, transform.position, Quaternion.identity);
            isJump = false;
            anim.SetBool("isJump", isJump);
            collider2D.isTrigger = true;
            isShieldSuccess = false;
        }
    }

    /// <summary>
    /// isShieldSuccess is set first so FixedUpdate does not clamp the downward impulse.
    /// </summary>
    public void DownBounce()
    {
        isShieldSuccess = true;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(Vector3.down * downForcePower, ForceMode2D.Impulse);
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        // A body falling faster than 15 skips the slowdown entirely.
        if (rigidbody2D.velocity.y < -15)
            return;

        // The velocity at the collision sets the time: 20 up or faster gives 0.4, 0 or below 0.7.
        float level = Mathf.InverseLerp(20, 0, rigidbody2D.velocity.y);
        rigidbody2D.velocity = Vector3.zero;


        // A gravity scale of 0.4 or less is not taken over.
        if (col.rigidbody.gravityScale > 0.4f)
        {
            rigidbody2D.gravityScale = col.rigidbody.gravityScale;
        }
        

        // At velocity 10, a level of 0.5 gives 0.55 seconds before gravity returns to 1.
        float time = Mathf.Lerp(0.4f, 0.7f, level);

        // Only one reset is pending at a time, and a new collision restarts the timer.
        if (IsInvoking("Velocity"))
            CancelInvoke("Velocity");
        

        Invoke("Velocity", time);
    }

    /// <summary>
    /// Can also be called directly; it drops any pending timed call and sets gravity back to 1.
    /// </summary>
    public void Velocity()
    {
        if (IsInvoking("Velocity"))
            CancelInvoke("Velocity");

        rigidbody2D.gravityScale = 1;
    }

    public void CharacterDance()
    {
        anim.Play("Dance");
    }
}
