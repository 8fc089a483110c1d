using System;
using UnityEngine;
using Zenject;

/// <summary>
/// Marks the module that a view belongs to; views hold it as a serialized reference.
/// It registers its module with the ModulesController and tells its views when the module is shown or hidden.
/// </summary>
public class ModuleRegistrar : MonoBehaviour
{
    /// <summary>
    /// The registrar that woke last, the one of the scene loaded last.
    /// </summary>
    public static ModuleRegistrar s_Instance { get; private set; }

    [SerializeField] private string m_name;
    [SerializeField] private Camera m_camera;
    [SerializeField] private GameObject m_environment;
    [SerializeField] private GameObject m_ui;

    public event Action<ModuleInstance> EventModuleShow;
    public event Action<ModuleInstance> EventModuleHide;

    public ModuleInstance Module { get; private set; }

    [Inject]
    private void Register(ModulesController modulesController)
    {
        Module = new ModuleInstance { Name = m_name, Camera = m_camera, Environment = m_environment, UI = m_ui };
        Module.OnModuleShowEvent += module => EventModuleShow?.Invoke(module);
        Module.OnModuleHideEvent += module => EventModuleHide?.Invoke(module);
        modulesController.Register(Module);
        // A module whose scene root is on starts shown.
        if (m_environment != null && m_environment.activeSelf)
            Module.Show();
    }

    private void Awake()
    {
        s_Instance = this;
    }
}
