using UI.Framework;
using UI.Framework.Settings;
using UnityEngine;
using Zenject;

namespace UI.Installers
{
    /// <summary>
    /// Binds interface services; the UI manager comes from a scene object.
    /// </summary>
    public class UiInstaller : MonoInstaller
    {
        [SerializeField] private GameObject uiManager;

        public override void InstallBindings()
        {
        }
    }
}
