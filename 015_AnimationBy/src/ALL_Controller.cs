using UnityEngine;

/// <summary>The level's effect controllers; the power controller plays the cut effect when a bomb is defused.</summary>
public class ALL_Controller : MonoBehaviour
{
    public static ALL_Controller instance;

    [SerializeField] private PowerController m_powerController;

    private void Awake()
    {
        instance = this;
    }

    public PowerController GetPowerController() => m_powerController;
}
