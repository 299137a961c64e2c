/*
 * Owns the game-wide static events and reacts to them. OnVictory and OnGameOver show the matching
 * UI panel, while Escape or PauseGame toggles Time.timeScale between 0 and 1 and broadcasts the
 * new state through OnPauseGame. GetEnemy returns the first Enemy found at Start, which
 * PlayerController passes into the battle.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// These static events outlive the scene, so listeners are removed in OnDestroy to stop them
    /// calling into a destroyed manager after a reload.
    /// </summary>
    public static UnityEvent OnGameOver = new UnityEvent();
    public static UnityEvent OnVictory = new UnityEvent();
    public static UnityEvent<bool> OnPauseGame = new UnityEvent<bool>();

    private Enemy boss;
    private UIController uiController;

    private bool isPause;

    public Enemy GetEnemy()
    {
        return boss;
    }

    private void Awake()
    {
        OnVictory.AddListener(Win);
        OnGameOver.AddListener(Loss);
        isPause = false;
        Time.timeScale = 1;
    }

    private void OnDestroy()
    {
        OnVictory.RemoveListener(Win);
        OnGameOver.RemoveListener(Loss);
    }

    private void Start()
    {
        boss = FindFirstObjectByType<Enemy>();
        uiController = FindFirstObjectByType<UIController>();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    public void PauseGame()
    {
        if(isPause == false)
        {
            Time.timeScale = 0;
            isPause = true;
            OnPauseGame.Invoke(isPause);
        }
        else
        {
            Time.timeScale = 1;
            isPause = false;
            OnPauseGame.Invoke(isPause);
        }
    }

    private void Win()
    {
        uiController.SetVictoryPanel(true);
    }
    private void Loss()
    {
        uiController.SetLossPanel(true);
    }
}
