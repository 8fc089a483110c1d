/*
 * Plays sound effects and fades background music, living across scene loads. The four sound
 * methods share one source and one cooldown slot; while a cooldown runs or the user's sound
 * setting is off, they return without playing or logging. Only one music fade runs at a time, held
 * in changeCoroutine; a new request stops it and starts from whatever volume it reached.
 */
using System.Collections;
using UnityEngine;
using Zenject;
#pragma warning disable IDE1006

public class AudioManager : MonoBehaviour {
	/// <summary>
	/// The running music fade, or null once it finishes; TryChangeMusic uses it to tell whether a
	/// change is under way.
	/// </summary>
	private IEnumerator changeCoroutine;
	private IEnumerator playCooldown;

	[SerializeField] private AudioListener listener;
	[SerializeField] private AudioSource soundSource;
	[SerializeField] private AudioSource musicSource;

	[Space]
	[SerializeField] private SoundDatabase soundDatabase;
	[SerializeField] private SoundDatabase musicDatabase;

	[Inject] private Model.User.User m_user;

	public const string REVERB_TEMPLE = "temple";
	public const string REVERB_DRY = "dry";

	/// <summary>The reverb the sounds play with now.</summary>
	public static string Reverb { get; private set; } = REVERB_DRY;

	public static void PlayReverb(string reverb) {
		Reverb = reverb;
	}

	/// <summary>
	/// The user's sound setting: sounds play only while it is on.
	/// </summary>
	public bool IsCanPlay {
		get => m_user.UserModel.SoundEnabled;
		set => m_user.UserModel.SoundEnabled = value;
	}

	protected virtual void Awake() {
		// Volumes come from saved preferences and default to full when nothing is stored.
		soundSource.volume = PlayerPrefs.GetFloat("SoundVolume", 1);
		musicSource.volume = PlayerPrefs.GetFloat("MusicVolume", 1);

		DontDestroyOnLoad(gameObject);
	}

	public void TryPlaySound(string soundName) {
		if (playCooldown == null && IsCanPlay) {
			SoundDatabase.SoundObject sound = soundDatabase.GetSoundByName(soundName);

			if (sound != null) {
				// Matching pitch to the time scale makes sounds slow down or speed up with the
				// game; the pitch stays set on the source until the next call changes it.
				soundSource.pitch = Time.timeScale;
				soundSource.PlayOneShot(sound.Clip, sound.Volume);
			} else
				Debug.LogWarning($"Sound with name \"{soundName}\" not found !!!");
		}
	}

	public void TryPlaySound(string soundName, float cooldown) {
		if (playCooldown == null && IsCanPlay) {
			SoundDatabase.SoundObject sound = soundDatabase.GetSoundByName(soundName);

			if (sound != null) {
				soundSource.pitch = Time.timeScale;
				soundSource.PlayOneShot(sound.Clip, sound.Volume);

				// Blocks every TryPlaySound and TryPlaySoundWithPitch call until the cooldown ends.
				playCooldown = PlayCooldown(cooldown);
				StartCoroutine(playCooldown);

			} else
				Debug.LogWarning($"Sound with name \"{soundName}\" not found !!!");
		}
	}

	public void TryPlaySoundWithPitch(string soundName, float pitch) {
		if (playCooldown == null && IsCanPlay) {
			SoundDatabase.SoundObject sound = soundDatabase.GetSoundByName(soundName);

			if (sound != null) {
				soundSource.pitch = pitch;
				soundSource.PlayOneShot(sound.Clip, sound.Volume);
			} else
				Debug.LogWarning($"Sound with name \"{soundName}\" not found !!!");
		}
	}

	public void TryPlaySoundWithPitch(string soundName, float pitch, float cooldown) {
		if (playCooldown == null && IsCanPlay) {
			SoundDatabase.SoundObject sound = soundDatabase.GetSoundByName(soundName);

			if (sound != null) {
				soundSource.pitch = pitch;
				soundSource.PlayOneShot(sound.Clip, sound.Volume);

				playCooldown = PlayCooldown(cooldown);
				StartCoroutine(playCooldown);
			} else
				Debug.LogWarning($"Sound with name \"{soundName}\" not found !!!");
		}
	}

	public void TryChangeMusic(string soundName) {
		if (musicSource != null) {
			SoundDatabase.SoundObject sound = musicDatabase.GetSoundByName(soundName);

			if (sound != null) {
				if (changeCoroutine != null) {
					StopCoroutine(changeCoroutine);

					// While a fade runs, asking for the clip the source holds right now fades to
					// silence; the new clip is assigned only after fade-out, so mid-fade-out that
					// is still the old track.
					if (musicSource.clip == sound.Clip)
						changeCoroutine = MuteMusic();
					else
						changeCoroutine = ChangeMusic(sound.Clip, sound.Volume);

					StartCoroutine(changeCoroutine);
				} else {
					// With no fade running, a request for the track already loaded does nothing.
					if (musicSource.clip != sound.Clip) {
						changeCoroutine = ChangeMusic(sound.Clip, sound.Volume);
						StartCoroutine(changeCoroutine);
					}
				}
			} else
				Debug.LogWarning($"The music database does not contain the name \"{soundName}\" !!!");
		} else
			Debug.LogWarning("There is no music source in AudioManager");
	}

	public void TryMuteMusic() {
		if (changeCoroutine != null)
			StopCoroutine(changeCoroutine);

		// The clip stays loaded, so a later TryChangeMusic for it finds no fade running and an
		// equal clip, and leaves the music silent.
		changeCoroutine = MuteMusic();
		StartCoroutine(changeCoroutine);
	}

	public void ForceMuteMusic() {
		// This also stops any sound cooldown, so sounds can play again right away. The muted
		// track is dropped, so asking for it again fades it back in.
		StopAllCoroutines();
		playCooldown = null;
		musicSource.volume = 0;
		musicSource.clip = null;
	}

	private IEnumerator ChangeMusic(AudioClip clip, float clipVolume) {
		if (musicSource != null)
			for (float i = musicSource.volume; i > 0; i -= 0.05f) {
				musicSource.volume = i;
				yield return new WaitForSeconds(0.03f);
			}

		musicSource.clip = clip;

		if (musicSource != null)
			musicSource.Play();

		// The target is the clip's volume times the saved music volume, e.g. 0.8 × 0.5 = 0.4; the
		// last value set can fall up to one 0.05 step short of it.
		for (float i = 0; i < clipVolume * PlayerPrefs.GetFloat("MusicVolume", 1); i += 0.05f) {
			musicSource.volume = i;
			yield return new WaitForSeconds(0.03f);
		}

		// Clearing it marks the change finished, so later requests take the no-fade branch.
		changeCoroutine = null;
	}

	private IEnumerator MuteMusic() {
		if (musicSource != null)
			for (float i = musicSource.volume; i > 0; i -= 0.05f) {
				musicSource.volume = i;
				yield return new WaitForSeconds(0.03f);
			}

		changeCoroutine = null;
	}

	private IEnumerator PlayCooldown(float time) {
		// With a time scale of 0 this wait never ends, so sounds stay blocked.
		yield return new WaitForSeconds(time);
		playCooldown = null;
	}
}
