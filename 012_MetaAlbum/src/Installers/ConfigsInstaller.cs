using System.Linq;
using Spreader.Attributes;
using UnityEngine;
using Zenject;

namespace Installers
{
    [CreateAssetMenu(fileName = "ConfigsInstaller",
        menuName = SpreaderMenu.Installers + nameof(ConfigsInstaller))]
    public class ConfigsInstaller : ScriptableObjectInstaller
    {
        /// <summary>
        /// Set in the inspector; the order decides which config Get returns when several match T.
        /// </summary>
        public ScriptableObject[] m_otherConfigs;
        
        public override void InstallBindings()
        {
            // Each config is bound under its own type, so a class that injects that config gets it.
            foreach (var config in m_otherConfigs)
                Container.Bind(config.GetType()).FromInstance(config).AsSingle();
        }

        public T Get<T>() where T : ScriptableObject
        {
            // Returns the first config assignable to T; throws if none matches.
            return (T) m_otherConfigs.First(x => x is T);
        }
    }
}
