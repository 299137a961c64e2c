/*
 * Runs the first level from the terminal. A background thread queues keystrokes, and each pass of
 * the main loop turns queued keys into key presses or scene calls, steps the engine once and
 * prints the status line only when it has changed. Application.quitting clears the running flag,
 * which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

// Plays the level in a terminal: one line of what the screen shows whenever it changes.
var keys = new ConcurrentQueue<char>();
bool running = true;
Application.quitting += () => running = false;
new Thread(() =>
{
    int key;
    do
    {
        // With redirected input, end of stream reads as -1, which queues 'q' to quit and also ends
        // this thread.
        key = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar;
        keys.Enqueue(key < 0 ? 'q' : char.ToLower((char)key));
    }
    while (key >= 0);
}) { IsBackground = true }.Start();

Level.AddScenes();
SceneController.LoadSceneByIndex(0);
string shown = null;
while (running)
{
    while (keys.TryDequeue(out char key))
    {
        switch (key)
        {
            case ' ': Input.Press(KeyCode.Space); break;
            case '\u001b': Input.Press(KeyCode.Escape); break;
            case 'p': UnityEngine.Object.FindFirstObjectByType<GameManager>().PauseGame(); break;
            case 'r': SceneController.RestartScene(); break;
            case 'n': SceneController.LoadNextScene(); break;
            case 'q': SceneController.QuitGame(); break;
        }
    }
    Engine.Step();
    var player = Level.Player.transform;
    var panels = new[] { Level.PausePanel, Level.VictoryPanel, Level.LossPanel, Level.ButtonPause }.Where(p => p.activeSelf);
    string screen = $"Level {SceneController.GetCurrentSceneIndex() + 1} | player x {player.position.x:0} y {player.position.y:0}"
        + $" size {player.localScale.x:0.00} | health {Level.Health.text} shield {Level.Shield.text} damage {Level.Damage.text}"
        + $" | boss {Level.Boss.GetComponent<Enemy>().Health} | {string.Join(" ", panels.Select(p => p.name))}";
    if (screen != shown)
    {
        Console.WriteLine(shown = screen);
    }
    // The 20 ms sleep matches the engine's 0.02 s step, so play runs close to real time.
    Thread.Sleep(20);
}
