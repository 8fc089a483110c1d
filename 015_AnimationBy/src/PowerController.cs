using UnityEngine;

/// <summary>The bomb's power: its cut effect plays when the bomb is defused.</summary>
public class PowerController : MonoBehaviour
{
    [SerializeField] private ParticleSystem m_cutFX;

    public void PlayCutFX()
    {
        m_cutFX.Play();
    }
}
