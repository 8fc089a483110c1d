/*
 * Lets static code run coroutines. It lazily creates one hidden MonoBehaviour host and starts each
 * coroutine on that host.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Internal.Utils
{
    public class UnityCoroutineHelper : MonoBehaviour
    {
        private static UnityCoroutineHelper Instance
        {
            get
            {
                // Unity's null check also catches a host that has been destroyed, so a new one is
                // created in that case.
                if (_instance == null)
                {
                    var gameObject = new GameObject();
                    _instance = gameObject.AddComponent<UnityCoroutineHelper>();
                    // HideAndDontSave keeps the host out of the hierarchy and out of scene saves.
                    _instance.hideFlags = HideFlags.HideAndDontSave;
                }
        
                return _instance;
            }
        }
    
        private static UnityCoroutineHelper _instance;

        public static void StartCoroutine(Func<IEnumerator> coroutine)
        {
            var helper = Instance;
            
            if (helper == null) return;
            // The factory is invoked only after a host exists.
            helper.StartCoroutine(coroutine());
        }
    }
}
