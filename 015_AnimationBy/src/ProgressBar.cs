using Commands.global;
using DG.Tweening;
using Sounds;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ProgressBar : MonoBehaviour
{
	[SerializeField] private GameObject m_mainDummy;
	
	[SerializeField] private TMP_Text m_levelText;
	[SerializeField] private Slider m_levelProgression;
	/// <summary>
	/// Duration, in seconds, for tweening the level slider.
	/// </summary>
	[SerializeField] private float m_levelProgressionChangeTime;
	[SerializeField] private Image m_levelCompleteCard;
	[SerializeField] private Animator m_completedLevelEffect;

	/// <summary>
	/// Holds the running tween so a new update can kill or replace it.
	/// </summary>
	private Tweener m_curTween;
	
	private void OnEnable()
	{
		
	}

	private void OnDisable()
	{
		
	}

	private void OnBombChanged(BombInfo prevBomb, BombInfo newBomb)
	{
	}

	private void OnModuleCompleted(BombInfo bombInfo, ModuleClass completedModule)
	{
	}

	/// <summary>
	/// When forceUpdate is true, the value is applied even when no change is detected.
	/// </summary>
	private void UpdateProgression(bool forceUpdate = false)
	{
	}
	
	private void OnProgressionComplete()
	{
	}
}
