/*
 * Fires completionEvent once every module in the modules array is completed, confirming them in
 * array order. Awake subscribes a handler to each module's OnCompleted event, and every completion
 * reruns the check. The check moves a stored index forward past modules that are already done.
 */
using UnityEngine;
 using UnityEngine.Events;
 
 public class ModuleCompletionSpecialEvent : MonoBehaviour
 {
     public ModuleClass[] modules;
 
     [HideInInspector]
     public bool usedInstructions;
 
     public UnityEvent completionEvent;
     
     /// <summary>
     /// Index of the first module not yet confirmed as completed in array order.
     /// </summary>
     int m_LastCompletedModuleIndex = 0;
 
     protected virtual void Awake()
     {
         SetupModules();
     }
 
     protected virtual void SetupModules()
     {
         for (int x = 0; x < modules.Length; x++)
         {
             modules[x].OnCompleted += (completedModule) => OnModuleCompletion();
         }
     }
 
     protected virtual void OnModuleCompletion()
     {
         if (CheckForCompletion())
         {
             OnCompleted();
         }
     }
 
     protected bool CheckForCompletion()
     {
         // The index moves past every module already completed in order, so a module that
         // finished out of order is counted once the ones before it complete.
         bool hasCompleted = modules[m_LastCompletedModuleIndex].IsCompleted;
 
         if (hasCompleted == false)
         {
             return false;
         }
 
         m_LastCompletedModuleIndex++;
 
         // Past the end, the index is clamped to the last module, so later checks recheck only
         // that module and return true again. For example, with 3 modules and the module at index
         // 2 done, the index becomes 3, is set back to 2, and the method returns true.
         if (m_LastCompletedModuleIndex >= modules.Length)
         {
             m_LastCompletedModuleIndex = modules.Length - 1;
             return true;
         }
 
         return CheckForCompletion();
     }
 
     protected virtual void OnCompleted()
     {
         completionEvent?.Invoke();
     }
 }
 
 public class ModuleSpecialEventHelper : MonoBehaviour
 {
     [SerializeField] EventType eventType;

     enum EventType
     {
         OpenCrate
     }

     /// <summary>
     /// Dispatches on the serialized eventType. OpenCrate calls Open on the Box component of this
     /// same GameObject, and any other value does nothing.
     /// </summary>
     public void ActivateSpecialEvent()
     {
         switch (eventType)
         {
             case EventType.OpenCrate:
                 OpenCrate();
                 break;
             default:
                 break;
         }
     }

     private void OpenCrate()
     {
         GetComponent<Box>().Open();
     }
 }
