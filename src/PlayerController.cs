/*
 * Runs the player character on a Rigidbody2D with Rewired input: three downward ground rays with a
 * grace period, ground and double jumps, movement and facing, ladder climbing without gravity,
 * riding moving platforms, and three rumble strengths. Update sets horizontal velocity from the
 * move axis every frame, so horizontal pushes from elsewhere do not persist.
 */
using UnityEngine;
using Rewired;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed, jumpHeight;
    private float moveVelocity;
    public Transform groundCheck;

    public float groundCheckRadius;

    public LayerMask whatIsGround;

    private bool grounded;

    public bool doubleJumped;

    public float precipiceTime = 0.3f;

    public float coyoteTime;

    /// <summary>
    /// scale is the width spanned by the ground rays, centred on the player; lenth is how far down
    /// they reach.
    /// </summary>
    public float scale = 0.77f;
    public float lenth = 0.09f;

    public bool faceLeft;

    private Rigidbody2D myrigidbody2D;

    private Animator anim;

    public bool onLadder;

    public float climbSpeed;

    private float climbVelocity;

    private float gravityStore;

    [HideInInspector]
    public bool gamepadVibration;

    private Rewired.Player playerRew;

    private void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        myrigidbody2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        gravityStore = myrigidbody2D.gravityScale;

        if (faceLeft == true)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    void Update()
    {
        // With scale 0.77 the three rays start 0.385 below the centre, at x offsets -0.385, 0 and
        // +0.385.
        Vector2 rayPos = new Vector2(transform.position.x - scale / 2, transform.position.y - scale / 2);
        float rayStep = scale / 2;

        for (int i = 0; i < 3; i++)
        {
            Debug.DrawRay(rayPos + Vector2.right * rayStep * i, -Vector2.up * lenth, Color.red);
            if (!Physics2D.Raycast(rayPos + Vector2.right * rayStep * i, -Vector2.up, lenth, whatIsGround))
            {
                // Each missing ray adds a frame's time, so a frame with no hits adds three
                // deltaTimes: at 60 fps coyoteTime reaches 0.3 after six frames, about 0.1 s. A
                // hit resets it, but rays checked later in the same frame can add time again.
                coyoteTime += Time.deltaTime;
            }
            else
            {
                coyoteTime = 0;
                grounded = true;
                doubleJumped = false;
            }
        }

        // grounded stays true through the grace period, so a jump pressed just after walking off a
        // ledge still counts as a ground jump.
        if (coyoteTime >= precipiceTime)
        {
            grounded = false;
        }

        anim.SetBool("Grounded", grounded);

        if (playerRew.GetButtonDown("Jump") && grounded)
        {
            Jump();
        }

        // Not reached on the frame of a ground jump, because grounded is still true then. In the
        // air it allows one extra jump until a ray touches ground.
        if (playerRew.GetButtonDown("Jump") && doubleJumped == false && grounded == false)
        {
            Jump();
            doubleJumped = true;
        }

        // MOVE CHARACTER
        moveVelocity = moveSpeed * playerRew.GetAxisRaw("Move Horizontal");
        myrigidbody2D.velocity = new Vector2(moveVelocity, myrigidbody2D.velocity.y);

        // PLAYER ANIMATION
        anim.SetFloat("Speed", Mathf.Abs(myrigidbody2D.velocity.x));

        // PLAYER TRANSFORMS
        if (myrigidbody2D.velocity.x > 0f)
        {
            // Zero horizontal velocity changes neither scale, so the last facing, or faceLeft from
            // Start, is kept.
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        else if (myrigidbody2D.velocity.x < 0f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        // LADDER CLIMBING
        if (onLadder == true)
        {
            // While on the ladder, vertical velocity comes only from the climb axis; with gravity
            // at 0, releasing it holds the player in place.
            myrigidbody2D.gravityScale = 0f;
            climbVelocity = climbSpeed * playerRew.GetAxisRaw("Move Vertical");
            myrigidbody2D.velocity = new Vector2(myrigidbody2D.velocity.x, climbVelocity);
        }

        if (onLadder == false)
        {
            myrigidbody2D.gravityScale = gravityStore;
        }
    }

    public void Jump()
    {
        myrigidbody2D.velocity = new Vector2(myrigidbody2D.velocity.x, jumpHeight);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "MovingPlatform")
        {
            transform.parent = other.transform;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        // Skipped when the player is not active in the hierarchy, such as while it is being
        // deactivated, when Unity rejects parent changes.
        if (other.transform.tag == "MovingPlatform" && gameObject.activeInHierarchy == true)
        {
            transform.parent = null;
        }
    }

    public void VibrationLow()
    {
        // Uses the saved vibration setting from SaveLoadManager. Each pad with a motor gets motor
        // 0 at 0.3 for 0.1 s; the medium and high versions use 0.5 for 0.3 s and 1 for 0.5 s.
        if (SaveLoadManager.Instance.gamepadVibration)
        {
            for (int i = 0; i < playerRew.controllers.Joysticks.Count; i++)
            {
                if (!playerRew.controllers.Joysticks[i].supportsVibration)
                {
                    continue;
                }
                if (playerRew.controllers.Joysticks[i].vibrationMotorCount > 0)
                {
                    playerRew.controllers.Joysticks[i].SetVibration(0, 0.3f, 0.1f);
                }
            }
        }
    }

    public void VibrationMedium()
    {
        if (SaveLoadManager.Instance.gamepadVibration)
        {
            for (int i = 0; i < playerRew.controllers.Joysticks.Count; i++)
            {
                if (!playerRew.controllers.Joysticks[i].supportsVibration)
                {
                    continue;
                }
                if (playerRew.controllers.Joysticks[i].vibrationMotorCount > 0)
                {
                    playerRew.controllers.Joysticks[i].SetVibration(0, 0.5f, 0.3f);
                }
            }
        }
    }

    public void VibrationHight()
    {
        if (SaveLoadManager.Instance.gamepadVibration)
        {
            for (int i = 0; i < playerRew.controllers.Joysticks.Count; i++)
            {
                if (!playerRew.controllers.Joysticks[i].supportsVibration)
                {
                    continue;
                }
                if (playerRew.controllers.Joysticks[i].vibrationMotorCount > 0)
                {
                    playerRew.controllers.Joysticks[i].SetVibration(0, 1f, 0.5f);
                }
            }
        }
    }
}
