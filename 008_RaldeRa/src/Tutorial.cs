/*
 * Runs a one-time tutorial hint gated by the TUTORIAL_1 player preference. While it is 0, enabling
 * the component shows a dark background and the hint after a delay. The tutorial button or the
 * workshop upgrade button then hides them and stores 1, so later enables skip the tutorial.
 * Showing and hiding each run as coroutines wrapped in UniRx observables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Model.User;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using Zenject;

public partial class Tutorial : MonoBehaviour
{
	[Inject]
	private void Initialize(Workshop data, User user)
	{
		this.m_workshop = data;
		this.m_user = user;
	}

	private void OnEnable()
	{
		// A missing key reads as 0, so a fresh install shows the tutorial.
		if (PlayerPrefs.GetInt("TUTORIAL_1", 0) == 0)
		{
			this.ShowTutorial();
			this.m_buttonTutorial.onClick.AddListener(this.HideTutorial);
			this.m_upgradeWorkshop.onClick.AddListener(this.HideTutorialForce);
		}
	}

	public void ShowTutorial()
	{
		// FromCoroutine is cold, so the coroutine only starts when Subscribe is called.
		Observable.FromCoroutine(() => this.StartTutorial(this.m_delayShowBackground)).Subscribe();
	}

	public void HideTutorial()
	{
		Observable.FromCoroutine(() => this.FinishTutorial(this.m_delayHideBackground)).Subscribe();
		this.m_buttonTutorial.onClick.RemoveAllListeners();
		// Storing 1 makes the check in OnEnable skip the tutorial from then on.
		this.SetPlayerPrefsTutorial(1);
	}

	public void HideTutorialForce()
	{
		Observable.FromCoroutine(() => this.FinishTutorial(this.m_delayHideBackground)).Subscribe();
		this.m_buttonTutorial.onClick.RemoveAllListeners();
		this.SetPlayerPrefsTutorial(1);
	}

	/// <summary>
	/// After the delay the background darkens and the hint shows.
	/// </summary>
	private IEnumerator StartTutorial(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.m_backgroung.color = this.m_colorBackground;
		this.m_backgroung.gameObject.SetActive(true);
		this.m_tutorialObj.SetActive(true);
	}

	/// <summary>
	/// The hint goes at once; the background clears after the delay.
	/// </summary>
	private IEnumerator FinishTutorial(float delay)
	{
		this.m_tutorialObj.SetActive(false);
		// The hint vanishes first while the dark background lingers for m_delayHideBackground
		// seconds, 1 by default.
		yield return new WaitForSeconds(delay);
		this.m_backgroung.color = Color.clear;
		this.m_backgroung.gameObject.SetActive(false);
	}

	public void SetPlayerPrefsTutorial(int value)
	{
		PlayerPrefs.SetInt("TUTORIAL_1", value);
	}

	[Header("Tutorial")]
	[SerializeField]
	private Color m_colorBackground = new Color(0f, 0f, 0f, 0.75f);

	[SerializeField]
	private float m_delayShowBackground = 2f;

	[SerializeField]
	private float m_delayHideBackground = 1f;

	[Header("Interactive dependencies")]
	[SerializeField]
	private RectTransform m_target;

	[SerializeField]
	private GameObject m_tutorialObj;

	[SerializeField]
	private Button m_buttonTutorial;

	[SerializeField]
	private Button m_upgradeWorkshop;

	[SerializeField]
	private SpriteRenderer m_backgroung;

	private Workshop m_workshop;

	private User m_user;
}
