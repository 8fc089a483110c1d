using System.Collections;
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
	/// <summary>
	/// True while the timed destroy coroutine is pending; it clears itself before destroying the
	/// object.
	/// </summary>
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

	public void Initialize()
	{
	}

	public void DeInitialize()
	{
		bool isShow = this.IsShow;
		if (isShow)
		{
			// Stopping here prevents the scheduled destroy of this splash object.
			base.StopCoroutine(this.m_showScreensCoroutine);
		}
	}

	private IEnumerator ShowScreensCoroutine()
	{
		yield return new WaitForSeconds(this.m_screenTime);
		this.m_showScreensCoroutine = null;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	[SerializeField]
	private float m_screenTime;

	[SerializeField]
	private Animator m_animator;

	private Coroutine m_showScreensCoroutine;
}
