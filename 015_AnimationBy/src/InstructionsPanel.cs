using System.Collections.Generic;
using System.Linq;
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
    /// Each new step helper is made from its template under the steps' parent and listed in order.
    /// </summary>
    public InstructionUIHelper InstantiateInstruction()
    {
        var helper = Instantiate(stepInstruction, instructionStepsParent.transform).GetComponent<InstructionUIHelper>();
        helper.gameObject.SetActive(true);
        (instructionSteps ??= new List<InstructionUIHelper>()).Add(helper);
        return helper;
    }

    public InstructionUIHelper InstantiateCrateInstruction()
    {
        var helper = Instantiate(crateInstruction, instructionStepsParent.transform).GetComponent<InstructionUIHelper>();
        helper.gameObject.SetActive(true);
        (openCrateInstructions ??= new List<InstructionUIHelper>()).Add(helper);
        return helper;
    }

    public void ClearInstructions()
    {
        foreach (var helper in (instructionSteps ?? new List<InstructionUIHelper>()).Concat(openCrateInstructions ?? new List<InstructionUIHelper>()))
            Destroy(helper.gameObject);
        instructionSteps?.Clear();
        openCrateInstructions?.Clear();
        instructionsNotShown = 0;
        checkMarksSkipped = 0;
        InstructionUIHelper.ResetInstructionsCounter();
    }

    public void ToggleShowInstructionSteps(bool show, bool animate = false, float delayToAnimate = 0f)
    {
        if (!show)
            instructionsStepsPanel.SetActive(false);
        else if (animate)
            this.DelayedCall(delayToAnimate, ShowNormalInstructions);
        else
            ShowNormalInstructions();
    }

    void ShowNormalInstructions()
    {
        instructionsStepsPanel.SetActive(true);
    }

    public void ToggleShowOpenCrateInstructions(bool show, bool animate = false, float delayToAnimate = 0f)
    {
        if (!show)
            HideOpenCrateInstructions();
        else if (animate)
            this.DelayedCall(delayToAnimate, ShowOpenCrateInstructions);
        else
            ShowOpenCrateInstructions();
    }

    private void ShowOpenCrateInstructions()
    {
        openCrateInstructions?.ForEach(helper => helper.gameObject.SetActive(true));
    }

    private void HideOpenCrateInstructions()
    {
        openCrateInstructions?.ForEach(helper => helper.gameObject.SetActive(false));
    }
    /// <summary>
    /// completedModule and currentModule are module indices; isSameStep marks a repeat of the
    /// current step, which stays selected.
    /// </summary>
    public void ShowNextInstructionStep(int completedModule, bool isSameStep = false)
    {
        if (isSameStep)
            return;
        UnselectInstruction(completedModule);
        if (completedModule + 1 < instructionSteps.Count)
            SelectInstruction(completedModule + 1);
    }

    /// <summary>
    /// A repeat of the current step shows no check mark and is counted as skipped.
    /// </summary>
    public void ShowInstructionCheckMark(int completedModule, bool isSameStep = false)
    {
        if (isSameStep)
        {
            checkMarksSkipped++;
            return;
        }
        instructionSteps[completedModule].ShowCheckMark();
    }

    public void SelectInstruction(int currentModule)
    {
        instructionSteps[currentModule].SelectStepItem();
    }

    public void UnselectInstruction(int currentModule)
    {
        instructionSteps[currentModule].UnselectStepItem();
    }

    /// <summary>
    /// Once the crate is open its instructions give way to the steps of the given number of modules.
    /// </summary>
    public void InstructionAfterOpening(int _modules)
    {
        HideOpenCrateInstructions();
        HideNextSteps(_modules - 1);
    }

    /// <summary>
    /// Steps after stepToShow are hidden and counted as not shown; the others are shown.
    /// </summary>
    public void HideNextSteps(int stepToShow)
    {
        instructionsNotShown = 0;
        for (int i = 0; i < instructionSteps.Count; i++)
        {
            if (i > stepToShow)
            {
                instructionSteps[i].Hide();
                instructionsNotShown++;
            }
            else
            {
                instructionSteps[i].Unhide();
            }
        }
    }

}
