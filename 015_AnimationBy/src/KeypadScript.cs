/*
 * A four-digit keypad puzzle module. Interact maps the pressed object's name to AddInput, which
 * appends digits to input and shows them padded with dashes, or on Confirm compares input with
 * m_password and either completes the module or reports a failure. Each accepted press records
 * pressedButton and pressedDuration, and Update then plays a short sink-and-rise animation; no
 * other press takes effect until it ends. The password comes from the password provider if it has
 * one, else from the manual password if set, else from Awake's randomization or the inspector.
 */
using System;
using Assets.Scripts.SlotMachine;
using UnityEngine;
using Random = UnityEngine.Random;

public class KeypadScript : ModuleClass
{
    public string m_password;

    /// <summary>
    /// Digits typed so far, at most four; cleared by Confirm and Clear.
    /// </summary>
    public string input;
    [SerializeField] private GameObject displayText;
    [SerializeField] private GameObject clueText;


    [SerializeField] private GameObject buttons;
    [SerializeField] private GameObject confirmButton;
    [SerializeField] private GameObject clearButton;
    private GameObject[] keypadButtons;

    [Header("Randomization")]
    [SerializeField] protected int m_RandoMaxNumber = 4;
    [SerializeField] protected int m_RandoMaxValue = 9;

    /// <summary>
    /// Set by AddInput and cleared by Update when the press animation ends.
    /// </summary>
    private Transform pressedButton;
    /// <summary>
    /// True for presses on objects whose name starts with "Button"; it chooses both the animation
    /// and the AddInput branch.
    /// </summary>
    private bool buttonPressedWasNumber;

    private float pressedDuration;

    [Header("Password Provider")]
    [SerializeField] private GameObject m_passwordProvider;

    private IPasswordProvider PasswordProvider { get; set; }

    [Header("Manual Password")]
    [SerializeField] private string manualPassword;

    public override ModuleType ModuleType { get; }

    /// <summary>
    /// Indexed by Definition.RandomId, so only 0 selects an entry; the array is rebuilt on each
    /// access.
    /// </summary>
    private Action<KeypadScript>[] Randomizations => new Action<KeypadScript>[] { keypad => keypad.RandomizePassword() };

    protected override void Awake()
    {
        ModType = "Keypad";
        RandomizeVariant = ModType;
        base.Awake();

        // Randomization runs first so the provider and the manual password below can overwrite its
        // result.
        if (Definition.RandomId.HasValue) Randomizations[Definition.RandomId.Value](this);

        if (m_passwordProvider) PasswordProvider = m_passwordProvider.GetComponent<IPasswordProvider>();

        // CheckPassword copies a non-blank provider password into m_password and returns true; a
        // non-empty manualPassword takes over only when it returns false.
        if (!string.IsNullOrEmpty(manualPassword) && CheckPassword() == false) m_password = manualPassword;

        GetKeypadButtons();
        CreateInteractionArray();
        // The clue only appears after a failed Confirm.
        clueText.SetActive(false);
    }

    /// <summary>A pressed button sinks, rises and returns, then the keypad takes the next press.</summary>
    public override void Update()
    {
        base.Update();
        if (pressedButton == null) return;

        AnimateButtonPress();
        // The first frame after a press sees 0.25, animates the sink and drops to 0.15; the next
        // frame sees 0.15, animates the first rise, and from then on the value counts down by
        // frame time. The exact comparisons hold because both values are assigned as literals.
        pressedDuration = pressedDuration == 0.25f ? 0.15f : pressedDuration - Time.deltaTime;
        if (pressedDuration > 0f) return;

        // For a number button the offsets sum to zero: -0.1 on the sink, +0.05 on the first rise
        // and +0.05 here. Confirm and Clear move -0.03, +0.015 and +0.015 along local z.
        ReturnButtonToPosition();
        pressedButton = null;
    }

    private void RandomizePassword()
    {
        // Appends m_RandoMaxNumber digits. Random.Range with ints excludes its upper bound, so
        // with the default 9 each digit is 0 to 8: draws of 3, 0, 7, 1 turn an empty m_password
        // into "3071".
        for (var i = 0; i < m_RandoMaxNumber; i++)
            m_password += Convert.ToChar('0' + Random.Range(0, m_RandoMaxValue));
        Debug.Log($"NewPassword: {m_password}");
    }

    private void CreateInteractionArray()
    {
        // Slots 0 to 9 hold the digit names, so slot d is "Button" followed by d; slots 10 and 11
        // are the Confirm and Clear objects.
        InteractionArray = new string[12];
        InteractionArray[0] = "Button0";
        InteractionArray[1] = "Button1";
        InteractionArray[2] = "Button2";
        InteractionArray[3] = "Button3";
        InteractionArray[4] = "Button4";
        InteractionArray[5] = "Button5";
        InteractionArray[6] = "Button6";
        InteractionArray[7] = "Button7";
        InteractionArray[8] = "Button8";
        InteractionArray[9] = "Button9";
        InteractionArray[10] = "Confirm";
        InteractionArray[11] = "Clear";
    }

    private void GetKeypadButtons()
    {
        // Each child named "ButtonN" is stored at index N, taken from the text after the six
        // letters of "Button", so "Button7" goes to slot 7. N must be numeric and below the child
        // count, or Parse or the indexing throws, and children with other names are skipped.
        keypadButtons = new GameObject[buttons.transform.childCount];
        for (var i = 0; i < buttons.transform.childCount; i++)
            if (buttons.transform.GetChild(i).name.StartsWith("Button"))
                keypadButtons[int.Parse(buttons.transform.GetChild(i).name.Substring(6))] =
                    buttons.transform.GetChild(i).gameObject;
    }

    protected override void Interact(GameObject interactObject)
    {
        // Confirm and Clear do not start with "Button", so this is false for them and AddInput
        // takes its command branch.
        buttonPressedWasNumber = interactObject.name.StartsWith("Button");
        // Digit presses pass the object GetKeypadButtons found for that digit, while Confirm and
        // Clear pass the interacted object itself. Names not in InteractionArray are ignored.
        if (interactObject.name == InteractionArray[0])
            AddInput(keypadButtons[0]);
        else if (interactObject.name == InteractionArray[1])
            AddInput(keypadButtons[1]);
        else if (interactObject.name == InteractionArray[2])
            AddInput(keypadButtons[2]);
        else if (interactObject.name == InteractionArray[3])
            AddInput(keypadButtons[3]);
        else if (interactObject.name == InteractionArray[4])
            AddInput(keypadButtons[4]);
        else if (interactObject.name == InteractionArray[5])
            AddInput(keypadButtons[5]);
        else if (interactObject.name == InteractionArray[6])
            AddInput(keypadButtons[6]);
        else if (interactObject.name == InteractionArray[7])
            AddInput(keypadButtons[7]);
        else if (interactObject.name == InteractionArray[8])
            AddInput(keypadButtons[8]);
        else if (interactObject.name == InteractionArray[9])
            AddInput(keypadButtons[9]);
        else if (interactObject.name == InteractionArray[10])
            AddInput(interactObject);
        else if (interactObject.name == InteractionArray[11])
            AddInput(interactObject);
    }

    private void AnimateButtonPress()
    {
        // Number buttons move along world y; Confirm and Clear move together along local z,
        // whichever one was pressed.
        if (pressedDuration == 0.25f)
        {
            if (buttonPressedWasNumber)
            {
                pressedButton.position = pressedButton.position - new Vector3(0, 0.1f, 0);
                ;
            }
            else
            {
                confirmButton.transform.localPosition = confirmButton.transform.localPosition - new Vector3(0, 0, 0.03f);
                clearButton.transform.localPosition = clearButton.transform.localPosition - new Vector3(0, 0, 0.03f);
            }
        }

        if (pressedDuration == 0.15f)
        {
            if (buttonPressedWasNumber)
            {
                pressedButton.position = pressedButton.position + new Vector3(0, 0.05f, 0);
            }
            else
            {
                confirmButton.transform.localPosition = confirmButton.transform.localPosition + new Vector3(0, 0, 0.015f);
                clearButton.transform.localPosition = clearButton.transform.localPosition + new Vector3(0, 0, 0.015f);
            }
        }
    }

    private void ReturnButtonToPosition()
    {
        if (buttonPressedWasNumber)
        {
            pressedButton.position = pressedButton.position + new Vector3(0, 0.05f, 0);
            ;
        }
        else
        {
            confirmButton.transform.localPosition = confirmButton.transform.localPosition + new Vector3(0, 0, 0.015f);
            clearButton.transform.localPosition = clearButton.transform.localPosition + new Vector3(0, 0, 0.015f);
        }
    }

    private void UpdateInputText(string newText)
    {
        // Pads to four characters, so input "12" shows as "12--".
        displayText.GetComponent<KeypadText>().UpdateText(newText.PadRight(4, '-'));
    }

    public void AddInput(GameObject inputButton)
    {
        // A completed keypad takes no more input.
        if (IsCompleted) return;

        if (buttonPressedWasNumber)
        {
            // The check Length <= 3 admits a fourth digit and rejects a fifth.
            if (pressedButton == null && input.Length <= 3)
            {
                // Button10 and Button11 map to "*" and "#"; any other name yields the text after
                // "Button".
                var digit = inputButton.name == "Button10" ? "*" : inputButton.name == "Button11" ? "#" : inputButton.name.Substring("Button".Length);
                PlayAudioByName("KeypadButton");
                input = input + digit;
                UpdateInputText(input);
                pressedButton = inputButton.gameObject.transform;
                pressedDuration = 0.25f;
            }
        }
        else
        {
            // This sound plays even when an earlier press is still animating and this press is
            // then ignored.
            PlayAudioByName("KeypadButton");
            if (pressedButton == null)
            {
                if (inputButton.name == InteractionArray[10]) //Confirm
                {
                    if (input == m_password)
                    {
                        PlayAudioByName("EnterCorrectCode");
                        IsCompleted = true;
                        input = "";
                    }
                    else
                    {
                        input = "";
                        OnModuleFailed();
                        GetComponent<AudioSource>().Play();
                        // The display is swapped for the clue text only when the definition
                        // provides one.
                        if (!string.IsNullOrEmpty(Definition.FailRedirectClue))
                        {
                            displayText.SetActive(false);
                            clueText.SetActive(true);
                            clueText.GetComponent<TextMesh>().text = Definition.FailRedirectClue;
                        }
                    }
                }
                else if (inputButton.name == InteractionArray[11]) //Cancel
                {
                    PlayAudioByName("KeypadCancel");
                    input = "";
                }

                pressedButton = inputButton.gameObject.transform;
                pressedDuration = 0.25f;
            }
        }
    }

    public void ClearInput()
    {
        input = "";
    }

    /// <summary>
    /// On success this also overwrites m_password with the provider's value.
    /// </summary>
    public bool CheckPassword()
    {
        if (PasswordProvider != null && !string.IsNullOrWhiteSpace(PasswordProvider.Password))
        {
            m_password = PasswordProvider.Password;
            return true;
        }

        return false;
    }

    public override void ResetModule()
    {
        base.ResetModule();
        pressedButton = null;

        // The definition's randomization runs again, appending to the current m_password.
        if (Definition.RandomId.HasValue) Randomizations[Definition.RandomId.Value](this);

        // Restores the display that a failed Confirm may have hidden behind the clue.
        clueText.SetActive(false);
        displayText.SetActive(true);
    }
}
