/*
 * A pickup that reacts when an object tagged Player enters its trigger. It raises one player stat
 * by 1, chosen by this pickup's own tag, then spawns fxPrefab at its position and destroys itself.
 */
using UnityEngine;

public class BuffManager : MonoBehaviour
{
    [SerializeField] private GameObject fxPrefab;

    private PlayerStats playerStats;
    private void Start()
    {
        playerStats = FindFirstObjectByType<PlayerStats>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (CompareTag("BuffHp"))
            {
                playerStats.AddHP(1);
            }
            else if (CompareTag("BuffDamage"))
            {
                playerStats.AddDamage(1);
            }
            else if (CompareTag("BuffShield"))
            {
                playerStats.AddShield(1);
            }

            // The effect spawns and the pickup is removed even when none of the three tags
            // matches.
            Instantiate(fxPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
