/*
 * Animates a bar that fills toward the next post-level wheel. Show takes the config's wheel levels
 * and finds the nearest one at or above the current level and the highest one below it. It turns
 * the current level's place in that span into start and end fill fractions, toggles the cross and
 * check images, and starts Fill. Fill moves the fill from start to end over fillTime seconds
 * through SetFill, which also updates a percent label, and then calls onFinished.
 */
using System;
using System.Collections;
using System.Linq;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

[Token(Token = "0x200000C")]
public class WheelProgressBar : MonoBehaviour
{
	// Fields

	[Token(Token = "0x4000052")]
    [FieldOffset(Offset = "0xC")]
[SerializeField]
	private WheelGiftConfig m_config;

	[Token(Token = "0x4000053")]
    [FieldOffset(Offset = "0x10")]
[SerializeField]
	private Image m_check;

	[Token(Token = "0x4000054")]
    [FieldOffset(Offset = "0x14")]
[SerializeField]
	private Image m_progress;

	[Token(Token = "0x4000055")]
    [FieldOffset(Offset = "0x18")]
[SerializeField]
	private Image m_disabled;

	[Token(Token = "0x4000056")]
    [FieldOffset(Offset = "0x1C")]
[SerializeField]
private Text m_progressPercent;

	/// <summary>
	/// Written by Show and read by Fill: the fill fraction before the current level.
	/// </summary>
	[Token(Token = "0x4000057")]
    [FieldOffset(Offset = "0x20")]
private float m_startFillLevel;

	[Token(Token = "0x4000058")]
    [FieldOffset(Offset = "0x24")]
private float m_endFillLevel;

	// Properties

	[Token(Token = "0x17000008")]
public WheelGiftConfig Config
	{
		[Token(Token = "0x6000046")]
        [Address(RVA = "0x13F16A8", Offset = "0x13F16A8", VA = "0x13F16A8")]
		get { return m_config; }
	}

	// Methods

	[Token(Token = "0x6000047")]
    [Address(RVA = "0x13F16B0", Offset = "0x13F16B0", VA = "0x13F16B0")]
	public void Show(int currentLevel, float fillTime = 2f, Action onFinished = null, bool crossEnable = false, bool checkEnable = false)
 {
		// Select throws ArgumentNullException if postLevelsWheels is null.
		var levels = m_config.postLevelsWheels.Select(wheel => wheel.level_number).ToList();
		// If no wheel level is at or above the current level, the current level itself is used.
		// With levels {5, 10} and currentLevel 11, this gives next 11 and previous 10, so the fill
		// runs from 0 to 1.
		int next = levels.Where(level => level >= currentLevel).DefaultIfEmpty(currentLevel).Min();
		// Before the first wheel, the span counts from level 0. With levels {5, 10} and
		// currentLevel 3, next is 5 and previous is 0.
		int previous = levels.Where(level => level < currentLevel).DefaultIfEmpty(0).Max();
		// Max(1, …) avoids division by zero, and the float type makes the divisions below
		// non-integer.
		float span = Mathf.Max(1, next - previous);
		// With levels {5, 10} and currentLevel 8, the span is 5, so the start is (8-1-5)/5 = 0.4
		// and the end is (8-5)/5 = 0.6.
		m_startFillLevel = Mathf.Clamp01((currentLevel - 1 - previous) / span);
		m_endFillLevel = Mathf.Clamp01((currentLevel - previous) / span);
		m_disabled.gameObject.SetActive(crossEnable);
		m_check.gameObject.SetActive(checkEnable);
		// The start value is shown at once, before the coroutine's first step runs.
		m_progress.fillAmount = m_startFillLevel;
		StartCoroutine(Fill(fillTime, onFinished));
 }

	[Token(Token = "0x6000048")]
    [Address(RVA = "0x13F1B38", Offset = "0x13F1B38", VA = "0x13F1B38")]
    private IEnumerator Fill(float time, Action onFinished)
 {
		// Steps by scaled frame time. A time of 0 or less skips the loop and jumps straight to the
		// end value.
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			SetFill(Mathf.Lerp(m_startFillLevel, m_endFillLevel, t / time));
			yield return null;
		}
		// t stops just short of time, so the exact end value is set here.
		SetFill(m_endFillLevel);
		onFinished?.Invoke();
 }

	private void SetFill(float value)
	{
		m_progress.fillAmount = value;
		// A value of 0.4 shows as "40%".
		m_progressPercent.text = $"{Mathf.RoundToInt(value * 100)}%";
	}
}
