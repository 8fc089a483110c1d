using System.Linq;
using UnityEngine;
using Zenject;

namespace Core
{
    /// <summary>
    /// Injects an object from the container of its scene's context (the first context for an object
    /// outside the scenes).
    /// </summary>
    public static class DI
    {
        public static void Inject(object target)
        {
            var contexts = Object.FindObjectsOfType<SceneContext>();
            var context = target is Component component
                ? contexts.FirstOrDefault(c => c.gameObject.scene == component.gameObject.scene) ?? contexts.FirstOrDefault()
                : contexts.FirstOrDefault();
            context?.Container.Inject(target);
        }
    }
}
