/*
 * Static helpers around SceneManager that load a scene by build index, by name, or as the next or
 * current scene, and that quit the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static void LoadSceneByIndex(int index)
    {
        if (index < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(index);
        }
    }

    public static void LoadSceneByName(string name)
    {
        SceneManager.LoadScene(name);
    }

    public static void LoadNextScene()
    {
        int nextIndex = GetCurrentSceneIndex() + 1;
        // Indexes at or past the build scene count are ignored, so asking for the next scene from
        // the last one loads nothing.
        if (nextIndex < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(nextIndex);
        }
    }

    public static int GetCurrentSceneIndex()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static void QuitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public static void RestartScene()
    {
        int currentIndex = GetCurrentSceneIndex();
        if (currentIndex < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(currentIndex);
        }
    }
}
