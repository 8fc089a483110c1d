using UnityEngine;

/// <summary>
/// The finish object a module spawns when the player has done its task: it completes that module.
/// </summary>
public class TutorialModuleButtonScript : MonoBehaviour
{
    public ModuleClass Module { get; private set; }

    public void Initialize(ModuleClass module)
    {
        Module = module;
        module.OnModuleSuccess();
    }
}
