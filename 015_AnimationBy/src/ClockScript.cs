/*
 * A clock puzzle module with two interactive parts: the hour button moves the pointer forward one
 * hour, and the confirm button checks the chosen hour. hourPosition holds the current hour,
 * AddHour raises it and SetSpecificHour wraps it back to 1 after 12 and turns the pointer to
 * match. When confirm is pressed on the desiredHour, the confirm button and the first two entries
 * of materialsToChangeColor are tinted with the confirm button's imageColor, the used state is
 * shown and the FinishButtonManager prefab is spawned; on any other hour confirm does nothing.
 */
using DG.Tweening;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using static Instrument;

public class ClockScript : ModuleClass
{
    /// <summary>
    /// Current hour; it starts at its inspector value and returns to 1 after passing 12.
    /// </summary>
    public int hourPosition;
    public int desiredHour;

    [SerializeField] private GameObject hourPointer;
    [SerializeField] private GameObject hourChangeButton;
    [SerializeField] private GameObject confirmButton;
    [SerializeField] private GameObject buttonUsedState;

    [SerializeField] private GameObject[] materialsToChangeColor;
    [SerializeField] private GameObject pressParticles;
    private ModuleType _moduleType;
    public override ModuleType ModuleType => _moduleType;

    protected override void Awake()
    {
        base.Awake();
        CreateInteractionArray();
        _moduleType = ModuleType.Clock;
    }

    private void CreateInteractionArray()
    {
        // Only these two objects are passed to SetInteractionArray, and Interact tells them apart
        // by reference.
        SetInteractionArray(new[] { hourChangeButton, confirmButton });
    }

    protected override void Interact(GameObject interactObject)
    {
        if (interactObject == hourChangeButton)
        {
            AddHour();
        }
        else if(interactObject == confirmButton)
        {
            if (CheckHourPosition())
            {
                // The confirm button must carry a ButtonModuleScript, since its imageColor drives
                // all the tints, and materialsToChangeColor needs at least two entries.
                ButtonModuleScript button = confirmButton.GetComponent<ButtonModuleScript>();
                button.GetComponentInChildren<MeshRenderer>().material.SetColor("_EmissionColor", button.imageColor);
                materialsToChangeColor[0].GetComponent<MeshRenderer>().material.DOColor(button.imageColor, "_Color", 1.1f);
                materialsToChangeColor[1].GetComponent<MeshRenderer>().material.DOColor(button.imageColor, "_Color", 1.1f);
                if (buttonUsedState)
                    buttonUsedState.SetActive(true);
                if (Instantiate(Resources.Load<GameObject>("Prefabs/FinishButtonManager"))
                    .TryGetComponent(out TutorialModuleButtonScript leverManager))
                {
                    leverManager.Initialize(this);
                }
                
            }
        }
    }
    
    private void SetSpecificHour(int hour)
    {
        // The wrap reads hourPosition rather than the argument, so going from 12 to 13 resets both
        // the field and the displayed hour to 1.
        if(hourPosition > 12)
        {
            hourPosition = 1;
            hour = 1;
        }
        
        // Each hour turns the pointer 30 degrees further clockwise, giving an angle of 300 - 30 ×
        // hour: hour 1 is 270, hour 4 is 180, hour 10 is 0 and hour 12 is -60. The world rotation
        // is assigned last, so the final angle holds regardless of how the parent is turned.
        switch ( hour)
        {
            case 1:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 270);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 270);
                break;
            case 2:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 240);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 240);
                break;
            case 3:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 210);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 210);
                break;
            case 4:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 180);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 180);
                break;
            case 5:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 150);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 150);
                break;
            case 6:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 120);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 120);
                break;
            case 7:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0,  90);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0,  90);
                break;
            case 8:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 60);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 60);
                break;
            case 9:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 30);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 30);
                break;
            case 10:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                break;
            case 11:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, -30);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, -30);
                break;
            case 12:                         
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, -60);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, -60);
                break;
            // Hours outside 1 to 12, such as 0 or a negative inspector value, point the same way
            // as hour 10.
            default:
                hourPointer.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
                hourPointer.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                break;
        }
    }
    
    public void AddHour()
    {
        // Public, so other objects can advance the clock too; every call moves exactly one hour.
        hourPosition++;

        SetSpecificHour(hourPosition);
    }

    /// <summary>
    /// Only an exact match of the stored hour counts, not the pointer's angle; a desiredHour
    /// outside 1 to 12 can be met only by the inspector's starting hourPosition, before any wrap.
    /// </summary>
    public bool CheckHourPosition()
    {
        if (hourPosition == desiredHour)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
