/*
 * A two-state switch module that adds itself to LevelManager's interactable buttons. Each use
 * publishes the label and current state on switchSubject, then flips which state object is shown.
 */
using TMPro;
using UniRx;
using UnityEngine;

public class ToggleSwitchModuleScript : ModuleClass
{
    public string switchLabel;
    [SerializeField]
    private TextMeshPro labelText;

    public override ModuleType ModuleType => ModuleType.Switch;

    /// <summary>
    /// Subscribers receive the state before the flip, that is, the state being left.
    /// </summary>
    public Subject<SwitchClass> switchSubject = new Subject<SwitchClass>();

    [SerializeField]
    private GameObject OffState, OnState;

    private bool isOn = false;

    private void Awake()
    {
        labelText.text = switchLabel;
    }

    private void Start()
    {
        CreateInteractionArray();
        labelText.gameObject.SetActive(IsModuleActive);

        // When the saved Lvl value is 1, the switch uses itself once on start.
        if (PlayerPrefs.GetInt("Lvl") == 1)
        {
            Use();
            Debug.LogError("END");
        }
    }

    private void CreateInteractionArray()
    {
        SetInteractionArray(new[] { gameObject });
        LevelManager _levelController = FindObjectOfType<LevelManager>();

        if (_levelController)
        {
            _levelController.interactableButtonsInLevel.Add(this);
        }
    }

    protected override void Interact(GameObject interactObject)
    {
        Use();
    }

    private void Use() 
    {
        switchSubject.OnNext(new SwitchClass(switchLabel, isOn));
        SwitchState();
    }

    private void SwitchState()
    {
        // From off, OffState hides, OnState shows, and isOn becomes true.
        OffState.SetActive(isOn);
        OnState.SetActive(!isOn);

        isOn = !isOn;
    }

    private void Reset()
    {
        // Called by the editor on reset, it refreshes the label just as Awake does.
        labelText.text = switchLabel;
    }
}
