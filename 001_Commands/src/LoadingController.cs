/*
 * Runs a persistent loading flow: a caller names a module, the matching loader starts, and a
 * coroutine waits on waiters and loaders before reporting completion. Waiters that need the
 * loading screen are awaited before any other loader starts, and the rest are awaited afterwards.
 * Loader progress feeds the loading screen until no loader is busy. Then the camera is hidden,
 * listeners are notified, the splash screen is removed and a macro command runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Load and unload modules
/// </summary>
public class LoadingController : MonoBehaviour
{
    public interface ILoadingWaiter
    {
        bool NeedWaitLoadingScreen();
    }

    /// <summary>
    /// Waiters split into two groups by NeedWaitLoadingScreen. Those returning true are awaited
    /// before loaders start, and the others after.
    /// </summary>
    [SerializeField] private List<Waiting> m_waiters;

    [SerializeField] private List<Loading> m_loaders;

    [SerializeField] private Camera m_camera;

    [SerializeField] private bool m_useCustomSplashScreen;

    [SerializeField] private SplashScreenController m_splashScreenController;

    [SerializeField] private LoadingScreenController m_loadingScreenController;

    public static LoadingController Instance;

    public event Action OnLoadCompleteEvent;
    public bool IsLoading { get; private set; }

    /// <summary>
    /// Registers the singleton and keeps this object alive across scene loads. Unless a custom
    /// splash is used, it reuses an existing SplashScreenController or creates one from the
    /// "Splashscreen" resource as a child. If that resource is missing, the serialized reference
    /// stays as it was.
    /// </summary>
    private void Start()
    {
        IsLoading = false;

        DontDestroyOnLoad(gameObject);

        Instance = this;

        if (m_useCustomSplashScreen == false)
        {
            if (SplashScreenController.Instance == null)
            {
                GameObject prefab = Resources.Load<GameObject>("Splashscreen");

                if (prefab != null)
                {
                    m_splashScreenController = Instantiate(prefab, transform).GetComponent<SplashScreenController>();
                }
            }
            else
            {
                m_splashScreenController = SplashScreenController.Instance;
            }
        }
    }

    /// <summary>
    /// Change current level
    /// </summary>
    public void LoadModule(string loaderName)
    {
        // Takes the first loader with this name that is not yet loaded. If there is none, nothing
        // is loaded here, but the loading coroutine still runs.
        Loading loader = m_loaders.Where(l => l.Name == loaderName)
            .FirstOrDefault(l => l.IsLoaded == false);

        if (loader != null)
            loader.Load();

        StartCoroutine(LoadCoroutine());
    }

    public void UnloadModule(string loaderName)
    {
    }

    public void ChangeActiveScene(string sceneName)
    {
        StartCoroutine(ChangeActiveSceneAsync(sceneName));
    }

    public void ChangeLevelScene(string sceneName)
    {
        StartCoroutine(ChangeLevelSceneAsync(sceneName));
    }

    private IEnumerator LoadCoroutine()
    {
        IsLoading = true;

        m_camera.gameObject.SetActive(true);

        // Each waiter is awaited in turn, so one waiter's WaitFinish must end before the next
        // begins.
        foreach (Waiting v in m_waiters.Where(x => x.NeedWaitLoadingScreen()))
        {
            yield return v.WaitFinish();
        }

        // Starts every loader that is neither busy nor loaded, not only the one requested by
        // LoadModule.
        LoadModules();

        yield return WaitResources();
    }

    private IEnumerator WaitResources()
    {
        foreach (Waiting v in m_waiters.Where(x => x.NeedWaitLoadingScreen() == false))
        {
            yield return v.WaitFinish();
        }

        yield return WaitForLoaders();
    }

    private void LoadModules()
    {
        foreach (Loading l in m_loaders.Where(l => l.IsLoading == false && l.IsLoaded == false))
            l.Load();
    }

    private IEnumerator WaitForLoaders()
    {
        while (m_loaders.Any(l => l.IsLoading))
        {
            // Averages progress over busy loaders only. For example, two busy loaders at 0.2 and
            // 0.6 give 0.4. The loop condition guarantees at least one busy loader, so the count
            // is never zero.
            float progress = m_loaders
                .Where(l => l.IsLoading)
                .Sum(l => l.Progress) / m_loaders.Count(l => l.IsLoading);

            // Progress is no longer pushed once the loading screen is deactivating.
            if (!m_loadingScreenController.IsDeactivation)
            {
                m_loadingScreenController.ChangeProgress(progress);
            }

            yield return null;
        }

        m_camera.gameObject.SetActive(false);

        IsLoading = false;

        // The completion event is deferred to the end of the frame. The splash is removed only a
        // frame-end later, after listeners have reacted.
        yield return new WaitForEndOfFrame();

        OnLoadCompleteEvent?.Invoke();

        yield return new WaitForEndOfFrame();

        m_splashScreenController.Remove();

        // Expects a MacroCommandController on the same GameObject.
        GetComponent<MacroCommandController>().Play("UPDATE_SAFE_AREA");

        GC.Collect();
    }

    /// <summary>
    /// Collects components of type T under the root objects of every loaded scene.
    /// GetComponentsInChildren with no arguments skips inactive objects.
    /// </summary>
    private static List<T> FindOnSceneObjects<T>()
    {
        var result = new List<T>();

        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);

            if (scene.isLoaded)
            {
                List<GameObject> gameObjects = scene.GetRootGameObjects().ToList();

                foreach (T t in gameObjects.Select(gameObject => gameObject.GetComponentsInChildren<T>()).SelectMany(objects => objects))
                {
                    result.Add(t);
                }
            }
        }

        return result;
    }

    private IEnumerator ChangeActiveSceneAsync(string sceneName)
    {
        // Single-mode load replaces the open scenes. The new scene is made active by name once the
        // operation finishes.
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);

        op.allowSceneActivation = true;

        yield return op;

        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
    }

    private IEnumerator ChangeLevelSceneAsync(string sceneName)
    {
        // Additive load keeps the current scenes and does not change the active scene.
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        op.allowSceneActivation = true;

        yield return op;
    }
}
