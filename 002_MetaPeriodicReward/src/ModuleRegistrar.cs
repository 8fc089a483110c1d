using System;
using UnityEngine;
using Zenject;

/// <summary>
/// Marks the module that a view belongs to; views hold it as a serialized reference. It registers its
/// module with the ModulesController and tells its views when the modules have loaded and when the module is
/// shown or hidden.
/// </summary>
public class ModuleRegistrar : MonoBehaviour
{
    /// <summary>
    /// The first registrar woken; every module's show and hide are told through its events.
    /// </summary>
    public static ModuleRegistrar s_Instance { get; private set; }

    [SerializeField] private string m_name;
    [SerializeField] private Camera m_camera;
    [SerializeField] private GameObject m_environment;
    [SerializeField] private GameObject m_ui;

    private ModulesController m_modulesController;

    public event Action ModuleInitedEvent;
    public event Action<ModuleInstance> EventModuleShow;
    public event Action<ModuleInstance> EventModuleHide;

    public ModuleInstance Module { get; private set; }

    private void Awake()
    {
        if (s_Instance == null)
            s_Instance = this;
    }

    [Inject]
    private void Initialize(ModulesController modulesController)
    {
        m_modulesController = modulesController;
    }

    /// <summary>
    /// The module's interface shows and hides with it.
    /// </summary>
    private void Start()
    {
        var module = Module = new ModuleInstance { Name = m_name, Camera = m_camera, Environment = m_environment, UI = m_ui };
        module.OnModuleShowUIEvent += () => m_ui.SetActive(true);
        module.OnModuleHideUIEvent += () => m_ui.SetActive(false);
        module.OnModuleShowEvent += shown => s_Instance.EventModuleShow?.Invoke(shown);
        module.OnModuleHideEvent += hidden => s_Instance.EventModuleHide?.Invoke(hidden);
        m_modulesController.Register(module);
        LoadingController.Instance.OnLoadCompleteEvent += OnModulesLoaded;
    }

    private void OnDestroy()
    {
        if (LoadingController.Instance != null)
            LoadingController.Instance.OnLoadCompleteEvent -= OnModulesLoaded;
    }

    private void OnModulesLoaded() => ModuleInitedEvent?.Invoke();
}
