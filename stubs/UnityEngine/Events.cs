// Stands in for Unity's events and scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;

        public void AddListener(Action call) => calls += call;

        public void RemoveListener(Action call) => calls -= call;

        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        private Action<T> calls;

        public void AddListener(Action<T> call) => calls += call;

        public void RemoveListener(Action<T> call) => calls -= call;

        public void Invoke(T value) => calls?.Invoke(value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static int active;

        public static int sceneCountInBuildSettings => scenes.Count;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));

        /// <summary>
        /// Unity finishes a LoadScene on the next frame, but this stub destroys every object and
        /// builds the new scene at once, inside the call.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (var gameObject in Engine.objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
            active = index;
            scenes[index].build();
        }
    }
}
