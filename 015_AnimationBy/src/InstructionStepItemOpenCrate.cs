using UnityEngine;

public class InstructionStepItemOpenCrate : InstructionStepItem
{
    /// <summary>
    /// A second InstructionStepItem referenced alongside this one.
    /// </summary>
    public InstructionStepItem baseItem;

    /// <summary>
    /// The crate's step tells how many modules open it.
    /// </summary>
    public void SetupInfo(ModuleCompletionSpecialEvent specialEvent)
    {
        ClearText();
        AppendText(specialEvent.modules.Length.ToString());
    }
}
