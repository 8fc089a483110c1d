using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel for step instructions and crate-opening instructions, with counters for steps not shown
/// and check marks skipped.
/// </summary>
public class InstructionsPanel : MonoBehaviour
{
    public PointerHandler instructionsTouchScreen;
    public GameObject stepInstruction, crateInstruction;
    public GameObject instructionStepsParent;
    public GameObject instructionsStepsPanel;
    public GameObject screenlocker;
    private List<InstructionUIHelper> instructionSteps;
    private List<InstructionUIHelper> openCrateInstructions;
    private int instructionsNotShown;
    private int checkMarksSkipped;

    /// <summary>
    /// Both factory methods return null, so callers must handle a null helper.
    /// </summary>
    public InstructionUIHelper InstantiateInstruction()
    {
        return null;
    }

    public InstructionUIHelper InstantiateCrateInstruction()
    {
        return null;
    }

    public void ClearInstructions()
    {
    }

    public void ToggleShowInstructionSteps(bool show, bool animate = false, float delayToAnimate = 0f)
    {
    }

    void ShowNormalInstructions()
    {

    }

    public void ToggleShowOpenCrateInstructions(bool show, bool animate = false, float delayToAnimate = 0f)
    {
    }

    private void ShowOpenCrateInstructions()
    {

    }

    private void HideOpenCrateInstructions()
    {

    }
    /// <summary>
    /// completedModule and currentModule are module indices; isSameStep marks a repeat of the
    /// current step.
    /// </summary>
    public void ShowNextInstructionStep(int completedModule, bool isSameStep = false)
    {
    }

    public void ShowInstructionCheckMark(int completedModule, bool isSameStep = false)
    {
    }

    public void SelectInstruction(int currentModule)
    {
    }

    public void UnselectInstruction(int currentModule)
    {
    }

    public void InstructionAfterOpening(int _modules)
    {
    }

    public void HideNextSteps(int stepToShow)
    {
    }

}
