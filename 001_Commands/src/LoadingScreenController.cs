/*
 * Drives a loading-screen progress slider. Awake resets the bar to zero. ChangeProgress records
 * the bar's current value and the new target, then restarts a coroutine that sets the bar.
 * EndProgress snaps the bar full. DeInitialize marks the screen as being taken down and stops the
 * coroutine.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenController : MonoBehaviour
{
	/// <summary>
	/// True once the screen is being taken down; progress is no longer pushed to it.
	/// </summary>
	public bool IsDeactivation { get; private set; }

	private void Awake()
	{
		Initialize();
	}

	public void Initialize()
	{
		this.IsDeactivation = false;
		this.m_progressBar.value = 0f;
	}

	public void DeInitialize()
	{
		this.IsDeactivation = true;
		this.StopUpdateCoroutine();
	}

	public void ChangeProgress(float percent)
	{
		this.m_oldValue = this.m_progressBar.value;
		this.m_progress = percent;
		if (this.m_stateUpdateCoroutine != null)
		{
			this.StopUpdateCoroutine();
		}
		this.m_stateUpdateCoroutine = base.StartCoroutine(this.StateUpdateCoroutine());
	}

	public void EndProgress()
	{
		this.m_progressBar.value = 1f;
	}

	private IEnumerator StateUpdateCoroutine()
	{
		// Sets the bar once, halfway from the recorded value to the target; for example, an old
		// value of 0.2 and a target of 0.6 give 0.4.
		this.m_progressBar.value = Mathf.Lerp(this.m_oldValue, this.m_progress, 0.5f);
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
		}
	}

	private void StopUpdateCoroutine()
	{
		if (this.m_stateUpdateCoroutine != null)
		{
			base.StopCoroutine(this.m_stateUpdateCoroutine);
		}
	}

	[SerializeField]
	private Slider m_progressBar;

	[SerializeField]
	private bool m_usePercents;

	[SerializeField]
	private TMP_Text m_percent;

	[SerializeField]
	private float m_speed;

	private Coroutine m_stateUpdateCoroutine;

	private float m_percentValue;

	private float m_oldValue;

	private float m_progress;
}
