/*
 * Loads one scene by the given name and mode through SceneManager and completes with true when
 * Unity reports that a scene has loaded.
 */
using UnityEngine.SceneManagement;

namespace Commands.custom
{
    public class LoadSceneCommand : AbstractCommand
    {
        private readonly SceneLoadingSettings m_sceneSettings;

        public LoadSceneCommand(SceneLoadingSettings settings)
        {
            m_sceneSettings = settings;
        }

        public override void Execute()
        {
            // Subscribing before LoadScene ensures the loaded event is not missed. The handler
            // reacts to the first scene loaded afterwards without checking its name.
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadScene(m_sceneSettings.m_name, m_sceneSettings.m_mode);
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            OnCompleted(true);
        }

        public class Factory : Zenject.PlaceholderFactory<SceneLoadingSettings, LoadSceneCommand>
        {
        }
    }
}
