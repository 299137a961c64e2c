/*
 * Drives the player. FixedUpdate keeps a constant rightward speed while keeping the vertical
 * velocity, Space jumps only after a collision has set isGrounded, and entering a BossZone trigger
 * asks BatleManager to fight GameManager's enemy. During a fight the battle manager stops and
 * disables this component. It also plays the attack and death animations that BatleManager and
 * PlayerStats request.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private float jumpForce = 10f;
    [SerializeField] private Animator animator;

    private BatleManager batleManager;
    private GameManager gameManager;
    private Rigidbody2D rb;
    private AudioSource hitAudioFX;
    private bool isGrounded;

    private void Awake()
    {
        hitAudioFX = GetComponent<AudioSource>();
    }

    private void Start()
    {
        batleManager = FindFirstObjectByType<BatleManager>();
        gameManager = FindFirstObjectByType<GameManager>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        // Input is read in Update because GetKeyDown is true only for the frame the key went down;
        // the jump then sets velocity directly.
        if(Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            Jump();
        }
    }

    private void FixedUpdate()
    {
        MoveRight();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision sets the flag; only Jump clears it.
        isGrounded = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        print("вы попали в тригер");
        if (other.gameObject.CompareTag("BossZone"))
        {
            batleManager.StartBattle(gameManager.GetEnemy());
        }
    }

    public void StopMovement()
    {
        if (rb != null)
        {
            rb.linearVelocity = Vector2.zero;
        }
    }

    public void AnimAttack()
    {
        if(animator != null)
        {
            animator.SetTrigger("isAttack");
            if(hitAudioFX != null)
            {
                hitAudioFX.Play();
            }
        }
    }

    public void AnimDie()
    {
        if(animator != null)
        {
            animator.SetBool("isDie", true);
        }
    }

    private void MoveRight()
    {
        rb.linearVelocity = new Vector2(moveSpeed, rb.linearVelocity.y);
    }

    private void Jump()
    {
        rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpForce);
        isGrounded = false;
    }
}
