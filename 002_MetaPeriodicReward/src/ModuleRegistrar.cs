using System;
using UnityEngine;
using Zenject;

/// <summary>
/// Marks the module that a view belongs to; views hold it as a serialized reference. It registers its
/// module with the ModulesController and tells its views when the modules have loaded.
/// </summary>
public class ModuleRegistrar : MonoBehaviour
{
    [SerializeField] private string m_name;
    [SerializeField] private Camera m_camera;
    [SerializeField] private GameObject m_environment;
    [SerializeField] private GameObject m_ui;

    private ModulesController m_modulesController;

    public event Action ModuleInitedEvent;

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
        var module = new ModuleInstance { Name = m_name, Camera = m_camera, Environment = m_environment, UI = m_ui };
        module.OnModuleShowUIEvent += () => m_ui.SetActive(true);
        module.OnModuleHideUIEvent += () => m_ui.SetActive(false);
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
