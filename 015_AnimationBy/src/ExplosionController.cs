/*
 * Plays the explosion's particles and sound on the first call only; later calls return at once.
 */
using UnityEngine;

/// <summary>The bomb's explosion: its effect and sound, once.</summary>
public class ExplosionController : MonoBehaviour
{
    [SerializeField] private ParticleSystem m_explosion;
    [SerializeField] private string m_sound = "explosion";

    public bool IsExploded { get; private set; }

    public void ExplosionBomb()
    {
        if (IsExploded)
            return;
        IsExploded = true;
        if (m_explosion != null)
            m_explosion.Play();
        // With no AudioManager in the scene, the sound is skipped without error.
        FindObjectOfType<AudioManager>()?.TryPlaySound(m_sound);
    }
}
