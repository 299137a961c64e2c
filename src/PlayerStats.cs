/*
 * Keeps the player's health, damage and shield; BatleManager reads and reduces them and pickups
 * raise them. Each accepted increase grows the player by scaleStep up to maxScale and fires
 * OnStatsUp so the UI can refresh. Incoming damage is cut by the shield before it is subtracted.
 * Reaching zero or below plays the death animation, disables movement and raises
 * GameManager.OnGameOver.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerStats : MonoBehaviour
{
    [SerializeField] private float currentHealth = 1f;
    [Space][SerializeField] private float scaleStep = 0.03f;
    [SerializeField] private float maxScale = 2f;
    public UnityEvent OnStatsUp;
    [SerializeField] private float damage;
    [SerializeField] private int shield;

    private Transform playerTransform;
    private PlayerController playerController;

    private void Awake()
    {
        playerTransform = transform;
    }

    private void Start()
    {
        playerController = FindFirstObjectByType<PlayerController>();
    }

    public float GetDamage()
    {
        return damage;
    }

    public float GetHealth()
    {
        return currentHealth;
    }
    public float GetShield()
    {
        return shield;
    }

    public bool IsAlive()
    {
        return currentHealth > 0;
    }

    public void TakeDamage(float damage)
    {
        if(damage > 0)
        {
            currentHealth -= CalculateDamage(damage);
            if(currentHealth <= 0)
            {
                Die();
            }
        }
    }

    public void AddDamage(int damage) 
    {
        if (damage > 0) 
        {
            this.damage += damage;
            IncreaseScale();
        }
    }
    public void AddShield(int shield)
    {
        if (shield > 0)
        {
            this.shield+= shield;
            IncreaseScale();
        }
    }
    public void AddHP(float health)
    {
        if(health > 0)
        {
            currentHealth += health;
            IncreaseScale();
        }
    }


    private void Die()
    {
        playerController.AnimDie();
        playerController.enabled = false;
        GameManager.OnGameOver.Invoke();
    }

    private float CalculateDamage(float damage)
    {
        if (damage > 0)
        {
            // Each shield point blocks 4 percent, capped at 90: shield 5 gives 20 percent and
            // turns 10 damage into 8, while shield 30 is capped so 10 damage becomes 1.
            float reductionPercent = shield * 4f;

            reductionPercent = Mathf.Min(reductionPercent, 90);

            damage *= (1 - (reductionPercent / 100));

            damage = Mathf.Max(damage, 0);
        }

        return damage;
    }

    private void IncreaseScale()
    {
        // Scale grows evenly from the current x; with step 0.03 and cap 2, a scale of 1.98 becomes
        // 2 rather than 2.01.
        float newScale = Mathf.Min(playerTransform.localScale.x + scaleStep, maxScale);
        playerTransform.localScale = new Vector3(newScale, newScale, 1f);
        OnStatsUp.Invoke();
    }
}
