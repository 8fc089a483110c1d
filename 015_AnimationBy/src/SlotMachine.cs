/*
 * Runs a slot-machine module whose result serves as a password. Pulling the handle starts
 * RunCoroutine, which takes target digits from SlotMachineConfig.GenerateList, starts the rolls
 * and a neon pulse coroutine, then waits for the rolls to settle. If every roll's CurrentValue
 * matches its SelectedIndex, the digits are joined into the password, saved in PlayerPrefs under a
 * key read from the remote config, and the machine takes its completed look; otherwise neon and
 * material reset. Awake caches the neon material that OnEnable and the coroutines recolour.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.SlotMachine;
using UnityEngine;

public class SlotMachine : ModuleClass, IPasswordProvider
{
    [SerializeField] private string rollSound;
    [SerializeField] private Material m_enableMaterial;
    [SerializeField] private Material m_disableMaterial;
    [SerializeField] private GameObject m_slotMachineMaterial;
    [SerializeField] private GameObject m_neon;
    [SerializeField] private AnimationCurve m_neonCurve;
    [SerializeField] private Color m_defaultColor;
    [SerializeField] private float m_maxAngle;
    [SerializeField] private GameObject m_handle;
    [SerializeField] private GameObject[] m_interactObjects;
    [SerializeField] private SlotMachineConfig m_config;
    [SerializeField] private List<SlotMachineRoll> m_rolls;
    [SerializeField, Header("Number Bounds")]
    private Vector2Int m_numberBounds;

    private Coroutine m_runCoroutine;
    private Coroutine m_neonCoroutine;
    private Material m_neonMaterial;
    private List<int> m_values;
    private float m_handleTimeDown;
    private int m_startHoldIndex;
    private float m_handleAngle;
    private float m_colorR;
    private float m_colorG;
    private float m_colorB;
    private bool m_canActivate;

    public override ModuleType ModuleType => ModuleType.SlotMachine;

    protected override void Awake()
    {
        base.Awake();
        // Reading .material gives this renderer its own material instance, so emission changes
        // leave the shared asset alone.
        m_neonMaterial = m_slotMachineMaterial.GetComponent<MeshRenderer>().material;
        m_handleAngle = m_handle.transform.localEulerAngles.z;
        SetInteractionArray(m_interactObjects);
        // The PlayerPrefs key is itself a remote setting, looked up through PasswordKey.
        Password = PlayerPrefs.GetString(FirebaseManager.Instance.GetConfig(PasswordKey));
    }

    private void OnEnable()
    {
        Color color = m_defaultColor;
        m_neonMaterial.SetColor("_EmissionColor", color);
        m_defaultColor = m_neonMaterial.GetColor("_EmissionColor");
        // Each pulse channel is the default divided by 0.8 times the serialized colour; if the
        // material returns the colour just set, 0.4 becomes 0.2 and 0.8 stays 0.8.
        m_colorR = (m_defaultColor.r / 0.8f) * color.r;
        m_colorG = (m_defaultColor.g / 0.8f) * color.g;
        m_colorB = (m_defaultColor.b / 0.8f) * color.b;
        // An already completed machine shows the disabled material with neon and handle hidden.
        if (IsCompleted)
        {
            m_neonMaterial.SetColor("_EmissionColor",m_defaultColor);
            m_slotMachineMaterial.GetComponent<MeshRenderer>().material = m_disableMaterial;
            m_neon.SetActive(false);
            m_handle.SetActive(false);
        }
    }

    private new void OnDestroy()
    {
        base.OnDestroy();
        m_neonMaterial.SetColor("_EmissionColor", m_defaultColor);
        m_slotMachineMaterial.GetComponent<MeshRenderer>().material = m_disableMaterial;
    }

    /// <summary>Pulling the handle spins the rolls.</summary>
    protected override void Interact(GameObject interactObject)
    {
        if (interactObject == m_handle)
            Run();
    }

    private void Run()
    {
        // Once the password exists the handle does nothing more.
        if (IsPasswordReady)
            return;

        // A new pull restarts the spin, stopping both coroutines so two pulses do not overlap; the
        // neon handle is already set because StartCoroutine runs RunCoroutine up to its first
        // yield at once.
        if (m_runCoroutine != null)
        {
            StopCoroutine(m_runCoroutine);
            StopCoroutine(m_neonCoroutine);
        }

        PlayAudioByName(rollSound);
        m_runCoroutine = StartCoroutine(RunCoroutine());
    }

    private IEnumerator RunCoroutine()
    {
        m_neonCoroutine = StartCoroutine(NeonCoroutine());
        int[] array = new int[m_rolls.Count];
        // One slot per roll; passing 9 fixes the first target digit to 9.
        m_config.GenerateList(ref array, 9);
        
        m_canActivate = true;
        m_rolls.ForEach(x => x.Activate());
        while (m_rolls.TrueForAll(x => x.IsEnabled)) yield return null;
        // Reached once any roll reports IsEnabled false; each roll gets its position as
        // CurrentValue, its target digit, and may self-activate only if m_numberBounds.Contains
        // accepts that digit.
        int index = 0;
        m_rolls.ForEach(x =>
        {
            x.CurrentValue = index;
            x.SelectedIndex = array[index];

            bool enableSelf = m_numberBounds.Contains(array[index]);
            index++;
            x.SelfCanActivate = enableSelf;
        });

        // The spin is judged once every roll has stopped.
        while (m_rolls.Exists(x => x.LocalState == 0)) yield return null;
        if (m_rolls.TrueForAll(x => x.CurrentValue == x.SelectedIndex))
        {
            m_values = new List<int>();
            // Digits follow roll order, so targets 9, 3 and 7 become the password "937" with
            // PasswordLength 3.
            m_rolls.ForEach(x => m_values.Add(x.SelectedIndex));
            StopCoroutine(m_neonCoroutine);
            m_neonMaterial.SetColor("_EmissionColor", m_defaultColor);
            PlayAudioByName("SlotTask_End");
            PlayAudioByName("SlotTask_Complete");
            // The rolls' values are the password, saved where Awake loads it and handed on to the
            // module that reads this provider.
            Password = string.Concat(m_values);
            PlayerPrefs.SetString(FirebaseManager.Instance.GetConfig(PasswordKey), Password);
            IsPasswordReady = true;
            PlayerPrefs.SetInt(SlotMachineProgress.CompletedKey, 1);
            PlayerPrefs.Save();
            IsCompleted = true;
            m_slotMachineMaterial.GetComponent<MeshRenderer>().material = m_enableMaterial;
            m_neon.SetActive(false);
            m_handle.SetActive(false);
        }
        else
        {
            // A mismatch restores the default emission and the disabled material.
            m_neonMaterial.SetColor("_EmissionColor", m_defaultColor);
            m_slotMachineMaterial.GetComponent<MeshRenderer>().material = m_disableMaterial;
        }
    }

    /// <summary>
    /// Evaluates the curve from 0 up to just past 0.3 and back down, scaled onto the pulse colour,
    /// repeating until StopCoroutine ends it.
    /// </summary>
    private IEnumerator NeonCoroutine()
    {
        while (true)
        {
            float time = 0f;
            while (time <= 0.3f)
            {
                float value = m_neonCurve.Evaluate(time);
                m_neonMaterial.SetColor("_EmissionColor", new Color(m_colorR, m_colorG, m_colorB) * value);
                time += Time.deltaTime;
                yield return null;
            }

            while (time >= 0f)
            {
                float value = m_neonCurve.Evaluate(time);
                m_neonMaterial.SetColor("_EmissionColor", new Color(m_colorR, m_colorG, m_colorB) * value);
                time -= Time.deltaTime;
                yield return null;
            }
        }
    }

    /// <summary>The remote setting naming the saved password's key.</summary>
    public const string PasswordKey = "PasswordKey";

    public bool IsPasswordReady { get; private set; }

    public string Password { get; private set; }

    /// <summary>
    /// Zero while no password has been loaded or set.
    /// </summary>
    public int PasswordLength => Password?.Length ?? 0;
}
