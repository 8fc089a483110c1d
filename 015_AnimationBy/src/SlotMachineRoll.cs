using UnityEngine;

/// <summary>
/// One roll of the slot machine: activated, it spins freely for its spin time (IsEnabled), then
/// steps to the value the machine selected and stops there (LocalState 1); a roll that may not
/// activate itself stops where it stands.
/// </summary>
public class SlotMachineRoll : MonoBehaviour
{
    [SerializeField] private SlotMachineConfig m_config;
    [SerializeField] private SlotMachineItem m_item;
    [SerializeField] private float m_spinTime = 1f;
    [SerializeField] private float m_stepTime = 0.05f;

    private float m_time;
    private float m_stepTimer;
    private bool m_stopping;

    public bool IsEnabled { get; private set; }
    public int CurrentValue { get; set; }
    public int SelectedIndex { get; set; }
    public bool SelfCanActivate { get; set; }
    /// <summary>0 while the roll turns, 1 once it stopped.</summary>
    public int LocalState { get; private set; } = 1;

    public void Activate()
    {
        IsEnabled = true;
        m_stopping = false;
        LocalState = 0;
        m_time = 0f;
        m_stepTimer = 0f;
    }

    private void Update()
    {
        if (LocalState != 0)
            return;

        m_time += Time.deltaTime;
        m_stepTimer += Time.deltaTime;
        if (IsEnabled)
        {
            if (m_time >= m_spinTime)
                IsEnabled = false;
            else if (m_stepTimer >= m_stepTime)
                Step();
            return;
        }

        // The machine hands the selected value the frame the spin ends; the roll slows from the next.
        if (!m_stopping)
        {
            m_stopping = true;
            return;
        }

        if (!SelfCanActivate || CurrentValue == SelectedIndex)
            LocalState = 1;
        else if (m_stepTimer >= m_stepTime)
            Step();
    }

    /// <summary>Turns the roll to its next value (0 to 9) and shows that value's item.</summary>
    private void Step()
    {
        m_stepTimer = 0f;
        CurrentValue = (CurrentValue + 1) % 10;
        SlotMachineConfig.SlotItem item = m_config.GetConfig(CurrentValue);
        if (item != null)
            m_item.Initialize(item);
    }
}
