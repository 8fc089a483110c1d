/*
 * Builds a numbered instruction list for the bomb in the scene. On each enable an instance takes a
 * number from a static counter and sorts its serialized step items by the step field that number
 * picks. It then walks the items against the modules of the BombInfo sequences: a matched item is
 * recorded per module type and labeled through SetupInfo with localized text, and a mismatched one
 * is hidden. Other calls scale a collapsible element in and out with DOTween, switch selection
 * colors, show a check mark and set up the crate step.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InstructionUIHelper : MonoBehaviour
{
    [SerializeField]
    protected Color m_defaultTextBgColor;

    [SerializeField]
    protected Color m_defaultTextColor;

    [SerializeField]
    protected Color m_selectTextBgColor;

    [SerializeField]
    protected Color m_selectTextColor;

    [SerializeField]
    private Image numberBgImage;

    [SerializeField]
    private TextMeshProUGUI number;

    /// <summary>
    /// Sorted in place on every enable, so the sorted order, not the Inspector order, decides which
    /// module index each item is compared with.
    /// </summary>
    [SerializeField]
    private List<InstructionStepItem> itens;

    /// <summary>
    /// Maps a module type to the item last matched for it; created on first need and kept across
    /// enables, so SetupInfo can find an item's label by module type.
    /// </summary>
    private Dictionary<ModuleType, InstructionStepItem> itemsDictionary;

    [SerializeField]
    protected RectTransform[] m_SelectBgRectTransforms;

    [SerializeField]
    private GameObject hideElement;

    [SerializeField]
    private GameObject checkMark;

    public InstructionStepItemOpenCrate openCrate;

    public InstructionStepItem currentItem;

    /// <summary>
    /// Shared by every instance; only incremented in LoadItems and zeroed by
    /// ResetInstructionsCounter.
    /// </summary>
    private static int instantiatedInstructions;

    // The instance's place among the instructions, counted at its first enable.
    private int m_instructionNumber;

    [SerializeField]
    protected float m_HideInstructionStepDuration;

    /// <summary>
    /// Filled by DisableUIs during SetupInfo and null until then, so SetupOpenCrate needs a
    /// SetupInfo call first.
    /// </summary>
    private InstructionStepItem[] m_CrateInstructionStepItems;

    private Tweener m_tweener;

    private void OnEnable()
    {
        LoadItems();
    }

    /// <summary>
    /// Call before a new set of lists is enabled: only instances whose number is still 0 draw from
    /// the counter, so the next one gets 1 while numbered instances keep theirs.
    /// </summary>
    public static void ResetInstructionsCounter()
    {
        instantiatedInstructions = 0;
    }

    /// <summary>
    /// Runs on every enable; only the first enable advances the shared counter, so a later one sorts
    /// and labels the list as before.
    /// </summary>
    private void LoadItems()
    {
        if (m_instructionNumber == 0)
            m_instructionNumber = ++instantiatedInstructions;
        // Number 1 sorts by step, 2 by step1 and every higher number by step2; without a reset, a
        // list enabled third gets 3 and uses step2.
        switch (m_instructionNumber)
        {
            case 1:
                itens.Sort((InstructionStepItem first, InstructionStepItem second) => first.step.CompareTo(second.step));
                break;
            case 2:
                itens.Sort((InstructionStepItem first, InstructionStepItem second) => first.step1.CompareTo(second.step1));
                break;
            default:
                itens.Sort((InstructionStepItem first, InstructionStepItem second) => first.step2.CompareTo(second.step2));
                break;
        }

        // Steps already in the dictionary from an earlier enable are re-shown before the walk
        // below may hide them again.
        // The level's steps are the modules of its bomb's sequences, in order.
        ModuleClass[] allModulesFromPuzzle = FindObjectOfType<BombInfo>()?.ModuleSequences.SelectMany(sequence => sequence.Modules).ToArray();

        // With no bomb no step is set up.
        if (allModulesFromPuzzle == null)
        {
            return;
        }

        foreach (ModuleClass module in allModulesFromPuzzle)
        {
            if (itemsDictionary == null)
            {
                itemsDictionary = new Dictionary<ModuleType, InstructionStepItem>();
            }

            if (itemsDictionary.ContainsKey(module.ModuleType))
            {
                InstructionStepItem stepItem = itemsDictionary[module.ModuleType];
                // The Unity null check also skips an item whose object has been destroyed.
                if (stepItem != null)
                {
                    stepItem.gameObject.SetActive(value: true);
                }
            }
        }

        // stepIndex rises once per item, crate items included, so it always equals i: item i is
        // compared only with modules from index i on, and its label number is i + 1.
        int stepIndex = 0;
        // Carries across items: two mismatches in a row stop a scan, even when one ends an item's
        // scan and the other starts the next item's.
        bool previousMismatch = false;
        for (int i = 0; i < itens.Count; i++)
        {
            InstructionStepItem item = itens[i];
            if (!(item is InstructionStepItemOpenCrate))
            {
                bool moduleFound = false;
                // With modules [Wire, Keypad] and sorted items [Wire, Keypad], item 0 matches
                // module 0 and is labeled "1.", and item 1 matches module 1 and is labeled "2.";
                // an item whose index is at or past the module count skips this loop and is
                // neither labeled nor hidden.
                for (int j = stepIndex; j < allModulesFromPuzzle.Length; j++)
                {
                    // After a match, the first following module ends the scan (no module is grouped).
                    if (moduleFound)
                    {
                        break;
                    }

                    if (allModulesFromPuzzle[j].ModuleType == item.moduleType)
                    {
                        moduleFound = true;
                        if (itemsDictionary == null)
                        {
                            itemsDictionary = new Dictionary<ModuleType, InstructionStepItem>();
                        }

                        if (itemsDictionary.ContainsKey(item.moduleType))
                        {
                            itemsDictionary[item.moduleType] = item;
                        }
                        else
                        {
                            itemsDictionary.Add(item.moduleType, item);
                        }

                        SetupInfo(allModulesFromPuzzle[j], stepIndex);
                        previousMismatch = false;
                        continue;
                    }

                    Debug.Log("Disable " + i);
                    // Any mismatch in the scan deactivates the item; only the re-show loop above,
                    // on a later enable, activates it again.
                    item.gameObject.SetActive(value: false);
                    if (previousMismatch)
                    {
                        break;
                    }

                    previousMismatch = true;
                }
            }

            stepIndex++;
        }
    }

    /// <summary>
    /// Starts from a flat Y scale so the element grows from 0 to full height in 0.25 s; the finish
    /// callback only clears tweens left on the transform.
    /// </summary>
    public void Unhide()
    {
        hideElement.SetActive(value: true);
        hideElement.transform.localScale = new Vector3(1f, 0f, 1f);
        hideElement.transform.DOScaleY(1f, 0.25f).OnComplete(OnUpdateResize);
    }

    public void Hide()
    {
        // Shrinks to 0 height in 0.25 s and deactivates the element only once the tween completes,
        // so it stays visible while shrinking.
        hideElement.transform.DOScaleY(0f, 0.25f).OnComplete(OnDoneAnimationEnd);
    }

    public void ShowCheckMark()
    {
        if (checkMark)
        {
            checkMark.SetActive(value: true);
        }
    }

    private void OnUpdateResize()
    {
        // DOKill with complete: true jumps every tween still on the transform to its end value
        // before killing it.
        hideElement.transform.DOKill(complete: true);
    }

    private void OnDoneAnimationEnd()
    {
        hideElement.transform.DOKill(complete: true);
        hideElement.SetActive(value: false);
    }

    /// <summary>
    /// Index 0 holds the selected background and index 1 the default one, so the array needs at
    /// least two entries; UnselectStepItem reverses both and the colors.
    /// </summary>
    public void SelectStepItem()
    {
        m_SelectBgRectTransforms[0].gameObject.SetActive(value: true);
        m_SelectBgRectTransforms[1].gameObject.SetActive(value: false);
        numberBgImage.color = m_selectTextBgColor;
        number.color = m_selectTextColor;
    }

    public void UnselectStepItem()
    {
        m_SelectBgRectTransforms[0].gameObject.SetActive(value: false);
        m_SelectBgRectTransforms[1].gameObject.SetActive(value: true);
        numberBgImage.color = m_defaultTextBgColor;
        number.color = m_defaultTextColor;
    }

    /// <summary>
    /// Needs m_CrateInstructionStepItems from an earlier SetupInfo with at least two entries; entry
    /// 0 is hidden and entry 1 shown.
    /// </summary>
    public void SetupOpenCrate(ModuleCompletionSpecialEvent specialEvent)
    {
        hideElement.SetActive(value: true);
        openCrate.gameObject.SetActive(value: true);
        openCrate.SetupInfo(specialEvent);
        m_CrateInstructionStepItems[0].gameObject.SetActive(value: false);
        m_CrateInstructionStepItems[1].gameObject.SetActive(value: true);
    }

    public InstructionStepItem[] CrateInstructionStepItems => m_CrateInstructionStepItems;

    /// <summary>
    /// Requires module.ModuleType in itemsDictionary, else the lookup throws; LoadItems adds it
    /// just before calling. The label is the first TextMeshProUGUI under that item.
    /// </summary>
    public void SetupInfo(ModuleClass module, int order)
    {
        TextMeshProUGUI stepLabel = itemsDictionary[module.ModuleType].GetComponentInChildren<TextMeshProUGUI>();
        string text = "";
        switch (module.ModuleType)
        {
            case ModuleType.Wire:
                SetupWire(module);
                text = LocalizationManager.GetTranslation("instruction.wires");
                break;
            case ModuleType.Screws:
                SetupScrew();
                text = LocalizationManager.GetTranslation("instruction.screws");
                break;
            case ModuleType.ColoredButton:
                SetupColoredButton(module);
                text = LocalizationManager.GetTranslation("instruction.pushButton");
                break;
            case ModuleType.CoveredButton:
                SetupCoveredButton(module);
                text = LocalizationManager.GetTranslation("instruction.pushButton");
                break;
            case ModuleType.Batteries:
                SetupBatteries(module);
                text = LocalizationManager.GetTranslation("instruction.batteries");
                break;
            case ModuleType.KeyButton:
                SetupKeyButton(module);
                text = LocalizationManager.GetTranslation("instruction.pushKey") + "\n" + LocalizationManager.GetTranslation("instruction.bindKey");
                break;
            case ModuleType.Keypad:
                SetupKeypad();
                text = LocalizationManager.GetTranslation("instruction.code");
                break;
            case ModuleType.Clock:
                SetupClock(module);
                text = LocalizationManager.GetTranslation("instruction.adjustHands");
                break;
            case ModuleType.HoldButton:
                SetupHoldButton(module);
                text = LocalizationManager.GetTranslation("instruction.holdButton");
                break;
            case ModuleType.HourGlass:
                SetupHourGlass(module);
                text = LocalizationManager.GetTranslation("instruction.pushAndFlip");
                break;
            case ModuleType.SlotMachine:
                SetupSlotMachine(module);
                text = LocalizationManager.GetTranslation("instruction.skill");
                break;
            case ModuleType.RemovablePart:
                SetupRemovablePart(module);
                text = LocalizationManager.GetTranslation("instruction.removeParts");
                break;
        }

        // The int addition runs before the string concatenation: order 0 with a Wire module gives
        // "1. " followed by the wires translation. A module type with no case still gets its
        // number, with empty text.
        stepLabel.text = order + 1 + ". " + text;
    }

    /// <summary>
    /// Every per-type setup in this class runs only DisableUIs, whatever the module.
    /// </summary>
    private void SetupRemovablePart(ModuleClass module)
    {
        DisableUIs();
    }

    private void DisableUIs()
    {
        // Rebuilt on each call from the active InstructionStepItem components on this object and
        // its children, since GetComponentsInChildren skips inactive ones by default; items hidden
        // earlier drop out.
        m_CrateInstructionStepItems = GetComponentsInChildren<InstructionStepItem>();
        InstructionStepItem[] crateInstructionStepItems = m_CrateInstructionStepItems;
        foreach (InstructionStepItem instructionStepItem in crateInstructionStepItems)
        {
            Debug.Log(instructionStepItem.moduleType);
            // Only items of type None are hidden; typed items keep their state.
            if (instructionStepItem.moduleType == ModuleType.None)
            {
                instructionStepItem.gameObject.SetActive(value: false);
            }
        }
    }

    private void SetupClock(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupButton(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupHoldButton(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupHourGlass(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupColoredButton(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupCoveredButton(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupBatteries(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupKeyButton(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupKeypad()
    {
        DisableUIs();
    }

    private void SetupWire(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupSlotMachine(ModuleClass module)
    {
        DisableUIs();
    }

    private void SetupScrew()
    {
        DisableUIs();
    }
}
