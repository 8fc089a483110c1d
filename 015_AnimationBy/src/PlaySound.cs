/*
 * Forwards sound requests to an AudioManager that Zenject injects, playing either the
 * inspector-set sound name or a name passed in.
 */
using UnityEngine;
using Zenject;

public class PlaySound : MonoBehaviour
{
	[Inject]
	private AudioManager m_audioManager;

	[SerializeField]
	private string sound;

	public void TryPlaySound()
	{
		m_audioManager.TryPlaySound(sound);
	}

	public void TryPlaySoundByName(string name)
	{
		m_audioManager.TryPlaySound(name);
	}
}
