/*
 * Serializable scene name and load mode that LoadSceneCommand passes to SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

[System.Serializable]
public class SceneLoadingSettings
{
    public string m_name;
    public LoadSceneMode m_mode;
}
