/*
 * Plays Level1 through the stub engine and checks movement, buff pickups, the HUD, both battle
 * outcomes, damage rules, pausing and scene changes against fixed numbers. xUnit builds a new
 * instance for each test, and its constructor reloads Level1 and takes one step, so Awake and
 * Start have run. Engine state is static and shared, so each test relies on that reload and on
 * xUnit running a class's tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays a fresh Level1 from its first frame, as the program loads it.
public class GameTests
{
    private readonly PlayerStats stats;
    private readonly Enemy boss;
    private readonly BatleManager battle;

    static GameTests()
    {
        Level.AddScenes();
    }

    public GameTests()
    {
        SceneController.LoadSceneByIndex(0);
        Engine.Step();
        stats = Level.Player.GetComponent<PlayerStats>();
        boss = Level.Boss.GetComponent<Enemy>();
        battle = Object.FindFirstObjectByType<BatleManager>();
    }

    private static Vector3 Position => Level.Player.transform.position;

    /// <summary>
    /// Each step is 0.02 s at time scale 1, so one second is 50 steps, and Run(0.7f) takes 35.
    /// </summary>
    private static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 50; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// The key counts as pressed for this one step only, because Step clears the pressed keys at
    /// its end.
    /// </summary>
    private static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
    }

    private static int Count<T>() => Engine.objects.Count(o => o.GetComponent<T>() != null);

    [Fact]
    public void PlayerRunsRightAndJumpsOnlyFromTheGround()
    {
        var body = Level.Player.GetComponent<Rigidbody2D>();
        // The player starts at y 1 and is still falling, so a press in the air leaves the velocity
        // negative.
        Press(KeyCode.Space);
        Assert.True(body.linearVelocity.y < 0);
        float x = Position.x;
        Run(1);
        // Five units in 50 steps means a run speed of 5 per second, checked to one decimal place.
        Assert.Equal(5, Position.x - x, 1);
        Press(KeyCode.Space);
        Assert.Equal(10, body.linearVelocity.y);
        // Ten steps of gravity take the velocity from 10 to 10 − 10 × 0.1962 ≈ 8.04, and the press
        // step takes it to 7.84. An accepted jump would have reset it to 10.
        Run(0.2f);
        Press(KeyCode.Space);
        Assert.True(body.linearVelocity.y < 8);
        Run(2);
        Assert.Equal(0, Position.y);
        Press(KeyCode.Space);
        Assert.Equal(10, body.linearVelocity.y);
    }

    [Fact]
    public void EachSpawnerLeavesOneBuffAtItsPlace()
    {
        Assert.Equal(0, Count<BuffSpawner>());
        var places = Engine.objects.Where(o => o.GetComponent<BuffManager>() != null).Select(o => (o.transform.position.x, o.transform.position.y));
        Assert.Equal(new[] { (4f, 0f), (8f, 0f), (12f, 2.5f), (16f, 0f) }, places.OrderBy(p => p.x));
    }

    [Fact]
    public void PickingUpABuffRaisesOneStatAndGrowsThePlayer()
    {
        // At 5 per second the player reaches x 3.5, and it overlaps the buff at x 4 once past x 3.
        // The stats start at 2 + 0 + 1 = 3, so the expected sum is one pickup.
        Run(0.7f);
        Assert.Equal(4, stats.GetHealth() + stats.GetShield() + stats.GetDamage());
        Assert.Equal(1.03f, Level.Player.transform.localScale.x, 3);
        Assert.Equal(new[] { $"x{stats.GetHealth()}", $"x{stats.GetShield()}", $"x{stats.GetDamage()}" },
            new[] { Level.Health.text, Level.Shield.text, Level.Damage.text });
        Assert.Equal(3, Count<BuffManager>());
        Assert.Equal(1, Count<AutoDestroyAfterAnimation>());
        Run(0.5f);
        Assert.Equal(0, Count<AutoDestroyAfterAnimation>());
        for (int i = 0; i < 40; i++)
        {
            stats.AddShield(1);
        }
        Assert.Equal(2f, Level.Player.transform.localScale.x);
    }

    [Fact]
    public void HudShowsTheStartingStatsAndFollowsABoost()
    {
        Engine.Step();
        Assert.Equal(new[] { "x2", "x0", "x1" }, new[] { Level.Health.text, Level.Shield.text, Level.Damage.text });
        stats.AddDamage(1);
        Assert.Equal("x2", Level.Damage.text);
    }

    [Fact]
    public void BattleWonStopsThePlayerUntilTheBossFalls()
    {
        stats.AddDamage(10);
        // From x 0 at 5 per second the player reaches the zone edge at x 19 after about 3.8 s. It
        // is expected to stay there while the boss, with 4 health against damage 11, falls.
        Run(4.5f);
        Assert.Equal(0, boss.Health);
        Assert.InRange(Position.x, 19, 19.5f);
        Run(1.5f);
        Assert.True(Level.VictoryPanel.activeSelf);
        Assert.True(Position.x > 20);
    }

    [Fact]
    public void BattleLostLeavesThePlayerWhereItFell()
    {
        // Two calls in a row are expected to take the boss from 4 to 3, which is one hit of the
        // player's starting damage of 1.
        battle.StartBattle(boss);
        battle.StartBattle(boss);
        Assert.Equal(3, boss.Health);
        Run(4.5f);
        Assert.True(Level.LossPanel.activeSelf);
        float x = Position.x;
        Run(1);
        Assert.Equal(x, Position.x);
    }

    [Fact]
    public void ShieldCutsTheBossHitAndNoHitHeals()
    {
        // Health 22 with shield 5 is expected to drop by 8 to 14. With shield 23, a hit of 10 is
        // expected to cost only 1.
        stats.AddHP(20);
        stats.AddShield(5);
        stats.TakeDamage(10);
        Assert.Equal(14, stats.GetHealth(), 3);
        stats.AddShield(18);
        stats.TakeDamage(10);
        Assert.Equal(13, stats.GetHealth(), 3);
        stats.TakeDamage(-5);
        boss.TakeDamage(0);
        Assert.Equal(13, stats.GetHealth(), 3);
        Assert.Equal(4, boss.Health);
        boss.TakeDamage(10);
        Assert.Equal(0, boss.Health);
    }

    [Fact]
    public void EscapeFreezesRunningAndTheDuel()
    {
        Press(KeyCode.Escape);
        float x = Position.x;
        Run(1);
        Assert.Equal(x, Position.x);
        Assert.True(Level.PausePanel.activeSelf);
        Assert.False(Level.ButtonPause.activeSelf);
        Press(KeyCode.Escape);
        Run(0.2f);
        Assert.True(Position.x > x);
        Assert.False(Level.PausePanel.activeSelf);
        Assert.True(Level.ButtonPause.activeSelf);
        battle.StartBattle(boss);
        // Step advances Time.time by 0.02 × Time.timeScale, so coroutines waiting on
        // WaitForSeconds advance only while time runs. The health is expected to hold for 3 s of
        // pause and drop soon after resuming.
        Press(KeyCode.Escape);
        Run(3);
        Assert.Equal(2, stats.GetHealth());
        Press(KeyCode.Escape);
        Run(1.1f);
        Assert.Equal(1, stats.GetHealth());
    }

    [Fact]
    public void ScenesRestartLoadNextAndQuit()
    {
        var first = Level.Player;
        stats.AddHP(1);
        SceneController.RestartScene();
        Engine.Step();
        Assert.False(first);
        Assert.Equal("x2", Level.Health.text);
        SceneController.LoadNextScene();
        var last = Level.Player;
        Assert.Equal(1, SceneController.GetCurrentSceneIndex());
        Assert.Equal(6, Level.Boss.GetComponent<Enemy>().Health);
        // From the last scene, neither a next load nor index 2 is expected to replace the scene,
        // so the same player object remains.
        SceneController.LoadNextScene();
        SceneController.LoadSceneByIndex(2);
        Assert.Same(last, Level.Player);
        SceneController.LoadSceneByName("Level1");
        Assert.Equal(0, SceneController.GetCurrentSceneIndex());
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneController.QuitGame();
        Assert.True(quit);
    }
}
