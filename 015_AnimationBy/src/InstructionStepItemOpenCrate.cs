using UnityEngine;

public class InstructionStepItemOpenCrate : InstructionStepItem
{
    /// <summary>
    /// A second InstructionStepItem referenced alongside this one.
    /// </summary>
    public InstructionStepItem baseItem;
}
