/*
 * Runs a turn-based fight between the player and one enemy. StartBattle stops and disables the
 * player controller, then starts a coroutine. On each pass the coroutine checks both sides for
 * death, lets the current side attack, waits turnDelay seconds and flips the turn, so the player
 * strikes first. A win re-enables the controller and raises GameManager.OnVictory; a loss only
 * clears the active flag.
 */
using System.Collections;
using UnityEngine;

public class BatleManager : MonoBehaviour
{
    [SerializeField] private float turnDelay = 1f;

    private PlayerStats playerStats;
    private PlayerController playerController;
    private Enemy enemy;

    /// <summary>
    /// StartBattle resets this to true, so the player opens every fight.
    /// </summary>
    private bool isPlayerTurn = true;
    private bool isBattleActive;

    private void Start()
    {
        playerStats = FindFirstObjectByType<PlayerStats>();
        playerController = FindFirstObjectByType<PlayerController>();
        enemy = FindFirstObjectByType<Enemy>();
    }

    public void StartBattle(Enemy targetEnemy)
    {
        // A call while a fight is running is ignored, so only one loop coroutine runs at a time.
        if(isBattleActive)
        {
            return;
        }

        enemy = targetEnemy;
        isBattleActive = true;
        isPlayerTurn = true;

        if(playerController != null)
        {
            playerController.StopMovement();
            playerController.enabled = false;
        }

        StartCoroutine(BattleLoop());
    }

    private IEnumerator BattleLoop()
    {
        while (isBattleActive)
        {
            if (!playerStats.IsAlive())
            {
                EndBattle(false);
                yield break;
            }

            if (!enemy.IsAlive())
            {
                EndBattle(true);
                yield break;
            }

            if (isPlayerTurn)
            {
                PlayerAttack();
            }
            else
            {
                EnemyAttack(); 
            }

            // Deaths are checked at the top of the next pass, after this delay and the turn flip.
            yield return new WaitForSeconds(turnDelay);

            isPlayerTurn = !isPlayerTurn;
        }
    }

    private void PlayerAttack()
    {
        playerController.AnimAttack();
        enemy.TakeDamage(playerStats.GetDamage());
    }

    private void EnemyAttack()
    {
        enemy.AnimAttack();
        playerStats.TakeDamage(enemy.Damage);
    }

    private void EndBattle(bool playerWon)
    {
        isBattleActive = false;
        if(playerWon && playerController != null)
        {
            playerController.enabled = true;
        }

        if(playerWon)
        {
            GameManager.OnVictory.Invoke();
        }
    }

    private void OnDestroy()
    {
        if(isBattleActive)
        {
            EndBattle(false);
        }
    }
}
