/*
 * Shows the player's stats and the pause, victory and loss panels. It fills the three stat texts
 * once at Start and again each time PlayerStats raises OnStatsUp. Whenever GameManager broadcasts
 * a pause change, it swaps the pause panel with the pause button. GameManager calls the victory
 * and loss setters directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class UIController : MonoBehaviour
{
    [SerializeField] private TMP_Text helth;
    [SerializeField] private TMP_Text shield;
    [SerializeField] private TMP_Text damage;

    [Space][SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject victoryPanel;
    [SerializeField] private GameObject lossPanel;
    [Space][SerializeField] private GameObject buttonPause;

    private PlayerStats playerStats;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy because the event is static and would
        // otherwise keep calling this object after it is gone.
        GameManager.OnPauseGame.AddListener(PausePanel);
    }

    private void OnDestroy()
    {
        GameManager.OnPauseGame.RemoveListener(PausePanel);
    }

    private void Start()
    {
        playerStats = FindFirstObjectByType<PlayerStats>();
        if (playerStats)
        {
            playerStats.OnStatsUp.AddListener(UpdateTextUI);
        }
        UpdateTextUI();
    }

    public void SetVictoryPanel(bool isActive)
    {
        if(victoryPanel != null)
        {
            victoryPanel.SetActive(isActive);
        }
    }
    public void SetLossPanel(bool isActive)
    {
        if (lossPanel != null)
        {
            lossPanel.SetActive(isActive);
        }
    }

    private void PausePanel(bool isPause)
    {
        if (isPause)
        {
            // The pause panel and the pause button are always set to opposite states.
            pausePanel.SetActive(isPause);
            buttonPause.SetActive(!isPause);

        }
        else
        {
            pausePanel.SetActive(isPause);
            buttonPause.SetActive(!isPause);
        }
    }

    private void UpdateTextUI()
    {
        if(playerStats == null)
        {
            return;
        }

        if(helth != null)
        {
            // Values get an x prefix, so health 3 reads x3.
            helth.text = $"x{playerStats.GetHealth()}";
        }

        if(shield != null)
        {
            shield.text = $"x{playerStats.GetShield()}";
        }

        if(damage != null)  
        {
            damage.text = $"x{playerStats.GetDamage()}";
        }
    }


}
