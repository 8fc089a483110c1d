using UnityEngine;

/// <summary>
/// A 3D object shown in the UI: its target holds the reward model that is shown.
/// </summary>
public class UI3DObject : MonoBehaviour
{
    [SerializeField]
    private Transform m_TargetObject;

    public Transform TargetObject => m_TargetObject;

    public LightCaseConfig lightCaseConfig;

    /// <summary>
    /// Hides the shown model.
    /// </summary>
    public void DisableObjects()
    {
        m_TargetObject.gameObject.SetActive(false);
    }
}
