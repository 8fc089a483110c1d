/*
 * A module that puts the configured pressed color on its pressed button when it wakes and
 * registers that button as an interaction target. Each interaction flips a cover flag, fires the
 * matching cover or uncover animator trigger, and reports module success whether it covered or
 * uncovered. Reset copies the pressed button's materials onto every object in
 * materialsToChangeColor.
 */
using DG.Tweening;
using UI.Framework;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class CoveredButtonModuleScript : ModuleClass
{
    public override ModuleType ModuleType => ModuleType.CoveredButton;

    [SerializeField] private GameObject buttonUp;
    [SerializeField] private GameObject buttonPressed;
    public string instructionsName;

    /// <summary>
    /// Starts false, so the first interaction covers and the next one uncovers.
    /// </summary>
    private bool isCovered;

    [SerializeField] private Animator coverAnimator;
    [SerializeField] private GameObject[] materialsToChangeColor;


    protected override void Awake()
    {
        base.Awake();

        SetPressedButtonColor();
        CreateInteractionArray();
    }

    private void SetPressedButtonColor()
    {
        // The renderer's materials property hands back an array of materials, so the edited array
        // has to be assigned back for the color change to show.
        var mat = buttonPressed.GetComponent<MeshRenderer>().materials;
        mat[4].color = Configs.General.pressedModuleColor;
        buttonPressed.GetComponent<MeshRenderer>().materials = mat;
    }

    private void CreateInteractionArray()
    {
        // An empty name registers only the pressed button. Any other value also registers a new,
        // empty GameObject as a second entry.
        if (instructionsName == "")
            SetInteractionArray(new GameObject[1]
            {
            buttonPressed
            });
        else
        {
            var go = new GameObject();

            SetInteractionArray(new GameObject[2]
            {
            buttonPressed,
            go
            });
        }
    }

    protected override void Interact(GameObject interactObject)
    {
        Use();
    }

    private void Use()
    {
        // Covering and uncovering both end in OnModuleSuccess, so every interaction counts as a
        // success.
        isCovered = !isCovered;

        if (isCovered) coverAnimator.SetTrigger("cover");
        else coverAnimator.SetTrigger("uncover");

        OnModuleSuccess();
    }

    public override void ResetModule()
    {
        base.ResetModule();
        
        // The pressed button's current materials, including the pressed color set in Awake, become
        // the materials of each listed object.
        var mat = buttonPressed.GetComponent<MeshRenderer>().materials;
        foreach (var o in materialsToChangeColor)
        {
            o.GetComponent<MeshRenderer>().materials = mat;
        }
    }
}
