/*
 * Shows how complete the scene's BombInfo is, as a percentage label and a tweened slider. When
 * progress reaches 1, it also shows a completion card and triggers an effect. Enabling subscribes
 * to the bomb's module-completed event and disabling unsubscribes, and each completed module
 * recomputes the progress.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ProgressBar : MonoBehaviour
{
	[SerializeField] private GameObject m_mainDummy;
	
	[SerializeField] private TMP_Text m_levelText;
	[SerializeField] private Slider m_levelProgression;
	[SerializeField] private float m_levelProgressionChangeTime;
	[SerializeField] private Image m_levelCompleteCard;
	[SerializeField] private Animator m_completedLevelEffect;

	private Tweener m_curTween;

	private BombInfo m_bomb;
	
	private void OnEnable()
	{
		// If no BombInfo is found, the progress reads 0%.
		OnBombChanged(null, FindObjectOfType<BombInfo>());
	}

	private void OnDisable()
	{
		OnBombChanged(m_bomb, null);
	}

	private void OnBombChanged(BombInfo prevBomb, BombInfo newBomb)
	{
		if (prevBomb != null)
			prevBomb.OnModuleCompleted -= OnModuleCompleted;
		m_bomb = newBomb;
		if (newBomb != null)
			newBomb.OnModuleCompleted += OnModuleCompleted;
		// Forced, so the label and slider refresh even when the value has not changed.
		UpdateProgression(true);
	}

	private void OnModuleCompleted(BombInfo bombInfo, ModuleClass completedModule)
	{
		UpdateProgression();
	}

	private void UpdateProgression(bool forceUpdate = false)
	{
		float progress = m_bomb != null ? m_bomb.GetCompletedProgress() : 0f;
		// Skips work when nothing moved, for example when the value is 0.5 and the slider already
		// shows 0.5.
		if (!forceUpdate && Mathf.Approximately(progress, m_levelProgression.value))
			return;

		// Kills any running tween so that an older tween does not keep pulling the slider toward a
		// stale value.
		m_curTween?.Kill();
		// For example, progress 0.456 becomes 46%.
		m_levelText.text = Mathf.RoundToInt(progress * 100f) + "%";
		m_curTween = m_levelProgression.DOValue(progress, m_levelProgressionChangeTime);
		if (progress >= 1f)
			m_curTween.OnComplete(OnProgressionComplete);
	}
	
	private void OnProgressionComplete()
	{
		m_levelCompleteCard.gameObject.SetActive(true);
		m_completedLevelEffect.SetTrigger("Play");
	}
}
