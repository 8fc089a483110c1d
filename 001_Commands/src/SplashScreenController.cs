/*
 * Shows a splash screen for m_screenTime seconds. Awake publishes the instance and starts a timer
 * coroutine, which then clears its handle and destroys the object. Remove ends the splash early.
 * IsShow is true only while the handle is set.
 */
using System.Collections;
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
	public bool IsShow
	{
		get
		{
			if (this.m_showScreensCoroutine != null)
			{
				return true;
			}
			return false;
		}
	}

	public static SplashScreenController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		Initialize();
	}

	public void Initialize()
	{
		this.m_showScreensCoroutine = base.StartCoroutine(this.ShowScreensCoroutine());
	}

	/// <summary>
	/// Ends the splash now, once loading has completed.
	/// </summary>
	public void Remove()
	{
		this.DeInitialize();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void DeInitialize()
	{
		if (this.IsShow)
		{
			base.StopCoroutine(this.m_showScreensCoroutine);
		}
	}

	private IEnumerator ShowScreensCoroutine()
	{
		yield return new WaitForSeconds(this.m_screenTime);
		// Cleared first so IsShow reads false once the timer has run out and DeInitialize skips
		// stopping it.
		this.m_showScreensCoroutine = null;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	[SerializeField]
	private float m_screenTime;

	[SerializeField]
	private Animator m_animator;

	private Coroutine m_showScreensCoroutine;
}
