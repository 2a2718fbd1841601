using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneMenu : MonoBehaviour
{
    /// <summary>
    /// This is static so ReturnToLevel can reload the last level chosen. It defaults to 0.
    /// </summary>
    public static int currentScene;
    // switch level by loading a new scene
    public void GoToLevel(int Level)
    {
        // A death sets timeScale to 0, which persists across loads, so it is reset here.
        Time.timeScale = 1;
        currentScene = Level;
        SceneManager.LoadScene(Level);
    }
    //when player dies this will restart the scene to spawn the player at the beginning again
    public void ReturnToLevel()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(currentScene);
    }

    //additively load the second level to the first(on top on it) when first level beat
    public void AddScene(int level)
    {
        // Additive loading keeps the current scene loaded underneath.
        SceneManager.LoadScene(level, LoadSceneMode.Additive);
    }
}
