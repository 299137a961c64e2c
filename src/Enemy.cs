/*
 * Holds an enemy's health and damage; health only falls through TakeDamage, is clamped at zero,
 * and IsAlive reports whether any remains.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] private float health;
    [SerializeField] private float damage;

    private Animator animator;
    private AudioSource hitAudioFX;

    public float Health => health;
    public float Damage => damage;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        hitAudioFX = GetComponent<AudioSource>();
    }

    public void TakeDamage(float damageAmount)
    {
        // Zero or negative amounts are ignored, so damage can never heal.
        if (damageAmount > 0)
        {
            health -= damageAmount;
            health = Mathf.Max(health, 0);
        }
    }

    public void AnimAttack()
    {
        // The hit sound plays only when an Animator was found in the children.
        if(animator != null)
        {
            animator.SetTrigger("isAttack");
            if(hitAudioFX != null)
            {
                hitAudioFX.Play();
            }
        }
        
    }

    public bool IsAlive()
    {
        return health > 0;
    }
}
