/*
 * Registers two scenes with the scene manager and, when one loads, creates each level object in
 * code and fills component fields by reflection. Build places the player at x 0, buff spawners
 * from x 4 to 16, a boss zone at x 20 and the boss at 22, then the manager object, HUD texts and
 * panels. The static fields hand these objects to the program and tests, and each load overwrites
 * them.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

// Builds the level scene as its inspector would hold it.
public static class Level
{
    /// <summary>
    /// These point at the objects of the latest build only, so a reference kept from before a
    /// reload tests false as a destroyed object.
    /// </summary>
    public static GameObject Player, Boss, PausePanel, VictoryPanel, LossPanel, ButtonPause;
    public static TMP_Text Health, Shield, Damage;

    public static void AddScenes()
    {
        // Scenes are indexed in the order they are added, so Level1 is 0 and Level2 is 1. The two
        // differ only in the boss's health and damage.
        SceneManager.AddScene("Level1", () => Build(4f, 1f));
        SceneManager.AddScene("Level2", () => Build(6f, 2f));
    }

    private static void Build(float bossHealth, float bossDamage)
    {
        Player = Place(new GameObject("Player") { tag = "Player" }, 0, 1);
        Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<Collider2D>();
        Player.AddComponent<AudioSource>();
        Set(Player.AddComponent<PlayerController>(), "animator", Player.AddComponent<Animator>());
        Set(Player.AddComponent<PlayerStats>(), "currentHealth", 2f, "damage", 1f, "shield", 0, "OnStatsUp", new UnityEvent());

        // Prefabs stay out of the engine's object list, so they get no Awake or Update and no
        // scene load destroys them.
        var fx = GameObject.Prefab("PickupFx");
        var clip = fx.AddComponent<Animator>();
        // With these set, the Animator on each copy sends DestroySelf to its object half a second
        // after it starts.
        clip.clipLength = 0.5f;
        clip.clipEndEvent = "DestroySelf";
        fx.AddComponent<AutoDestroyAfterAnimation>();
        var buffs = new[] { "BuffHp", "BuffDamage", "BuffShield" };
        var prefabs = System.Array.ConvertAll(buffs, tag => GameObject.Prefab(tag));
        foreach (var buff in prefabs)
        {
            buff.tag = buff.name;
            buff.AddComponent<Collider2D>().isTrigger = true;
            Set(buff.AddComponent<BuffManager>(), "fxPrefab", fx);
        }
        foreach (var x in new[] { 4, 8, 12, 16 })
        {
            Set(Place(new GameObject("BuffSpawner"), x, x == 12 ? 2.5f : 0).AddComponent<BuffSpawner>(), "bufs", prefabs);
        }

        var zone = Place(new GameObject("BossZone") { tag = "BossZone" }, 20, 0).AddComponent<Collider2D>();
        zone.isTrigger = true;
        // The player's default 1 by 1 box overlaps this 1 by 20 trigger once their x distance is
        // under (1 + 1) / 2 = 1, so from x 19 at any height below 10.5.
        zone.size = new Vector2(1, 20);
        Boss = Place(new GameObject("Boss"), 22, 0);
        Set(Boss.AddComponent<Enemy>(), "health", bossHealth, "damage", bossDamage);
        Boss.AddComponent<AudioSource>();
        Boss.AddComponent<Animator>();

        var managers = new GameObject("GameManager");
        managers.AddComponent<GameManager>();
        managers.AddComponent<BatleManager>();

        Health = new GameObject("Health").AddComponent<TMP_Text>();
        Shield = new GameObject("Shield").AddComponent<TMP_Text>();
        Damage = new GameObject("Damage").AddComponent<TMP_Text>();
        PausePanel = Panel("PausePanel", false);
        VictoryPanel = Panel("VictoryPanel", false);
        LossPanel = Panel("LossPanel", false);
        ButtonPause = Panel("ButtonPause", true);
        Set(new GameObject("UI").AddComponent<UIController>(), "helth", Health, "shield", Shield, "damage", Damage,
            "pausePanel", PausePanel, "victoryPanel", VictoryPanel, "lossPanel", LossPanel, "buttonPause", ButtonPause);
    }

    private static GameObject Place(GameObject gameObject, float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    private static GameObject Panel(string name, bool shown)
    {
        var panel = new GameObject(name);
        panel.SetActive(shown);
        return panel;
    }

    // Serialized fields are set by reflection, as Unity's loader does.
    private static void Set(object component, params object[] fields)
    {
        // Arguments come in name, value pairs. A name with no matching field makes GetField return
        // null, so SetValue then throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
    }
}
