using System;
using System.Collections.Generic;
using System.Collections;
using RaldeRa.Meta;
using UnityEngine;

/// <summary>
/// Flies several items to UI (or somewhere else) smoothly and parabolically from some start position
/// Uses it's own 'Fly' UI layer
/// </summary>
public class FlyItemsSpawner : MonoBehaviour
{
	#region Fields

	[SerializeField]
	protected Camera m_StartCamera;
	[SerializeField]
	protected Camera m_FinishCamera;
	[SerializeField]
	protected FlyItemToUI m_FlyItemPrefab;
	// UI Canvas, using for create new FlyItem UI elements
	[SerializeField]
	protected Canvas m_Canvas;

	/// <summary>
	/// DrawIf looks up EFlyItemStartPositionType by its name string and compares it with 0, so
	/// renaming that property means editing this string.
	/// </summary>
	[SerializeField]
	protected EFlyItemStartPositionType m_EFlyItemStartPositionType;
	[SerializeField]
	[DrawIf("EFlyItemStartPositionType", new object[] { 0 }, DrawIfComparisonType.Equals, false)]
	protected Vector3 m_StartPosition;
	/// <summary>
	/// This is the same lookup compared with 1, so this anchor goes with the other start type, not
	/// the fixed position above.
	/// </summary>
	[SerializeField]
	[DrawIf("EFlyItemStartPositionType", new object[] { 1 }, DrawIfComparisonType.Equals, false)]
	protected Transform m_StartPositionTransformAnchor;
	[SerializeField]
	protected float m_SpawnMaxOffset;
	[SerializeField]
	protected int m_SpawnItemsCount;
	[SerializeField]
	protected Vector3 m_Scale;

	[Header("Settings")]
	[SerializeField]
	protected float m_AppearanceDelay;
	[SerializeField]
	protected float m_AppearanceDuration;
	[SerializeField]
	protected Vector2 m_FlyDelay;
	[SerializeField]
	protected Vector2 m_FlyDuration;
	[SerializeField]
	[Tooltip("Radiuses")]
	protected Vector4 m_FlyOffsetPositions;

	/// <summary>
	/// This is compared with EFlyItemFinishPositionType value 1 by name, like the start fields.
	/// </summary>
	[SerializeField]
	protected EFlyItemFinishPositionType m_EFlyItemFinishPositionType;
	[SerializeField]
	[DrawIf("EFlyItemFinishPositionType", new object[] { 1 }, DrawIfComparisonType.Equals, false)]
	protected RectTransform m_UITargetElement;
	[SerializeField]
	protected Vector3 m_FinishFixedPosition;

	private List<FlyItemToUI> m_FlyItemToUI;
	
	#endregion

	#region Properties

	public EFlyItemStartPositionType EFlyItemStartPositionType { set => m_EFlyItemStartPositionType = value; }

	public Vector3 StartPosition 
	{ 
		get => m_StartPosition; 
		set => m_StartPosition = value; 
	}
	
	public Transform StartPositionTransformAnchor 
	{ 
		get => m_StartPositionTransformAnchor;
		set => m_StartPositionTransformAnchor = value;
	}
	
	public float SpawnMaxOffset 
	{ 
		get => m_SpawnMaxOffset; 
		set => m_SpawnMaxOffset = value;
	}
	
	public EFlyItemFinishPositionType EFlyItemFinishPositionType { set => m_EFlyItemFinishPositionType = value; }

	public RectTransform UITargetElement => m_UITargetElement;

	public Vector3 FinishFixedPosition 
	{ 
		get => m_FinishFixedPosition;
		set => m_FinishFixedPosition = value;
	}
	
	/// <summary>
	/// Only this class can change it; callers can read it but never set it.
	/// </summary>
	public bool IsPlaying { get; private set; }
	
	#endregion

	#region Core

	/// <summary>
	/// Both callbacks are optional and may be null.
	/// </summary>
	public void Play(Action? onPlayFirstElementFinished = null, Action? onPlayLastElementFinished = null, bool notUseRay = false, bool notChangeLayer = false)
	{
		Vector3 start = m_EFlyItemStartPositionType == EFlyItemStartPositionType.TransformAnchor ? m_StartPositionTransformAnchor.position : m_StartPosition;
		Vector3 finish = m_EFlyItemFinishPositionType == EFlyItemFinishPositionType.UIElement ? m_UITargetElement.position : m_FinishFixedPosition;
		int landed = 0;

		IsPlaying = m_SpawnItemsCount > 0;
		for (int i = 0; i < m_SpawnItemsCount; i++)
		{
			FlyItemToUI item = Instantiate(m_FlyItemPrefab, m_Canvas.transform);
			if (!notChangeLayer)
				Layers.SetLayerOnAll(item.gameObject, Layers.FLY_ITEM_INDEX);
			m_FlyItemToUI.Add(item);

			Vector3 from = start + new Vector3(UnityEngine.Random.Range(-m_SpawnMaxOffset, m_SpawnMaxOffset), UnityEngine.Random.Range(-m_SpawnMaxOffset, m_SpawnMaxOffset));
			// The control point leaves the middle of the way by up to the radiuses: x left, y right, z down, w up.
			Vector3 control = (from + finish) * 0.5f + new Vector3(UnityEngine.Random.Range(-m_FlyOffsetPositions.x, m_FlyOffsetPositions.y), UnityEngine.Random.Range(-m_FlyOffsetPositions.z, m_FlyOffsetPositions.w));

			StartCoroutine(FlyCoroutine(item, from, control, finish, () =>
			{
				landed++;
				if (landed == 1)
					onPlayFirstElementFinished?.Invoke();
				if (landed == m_SpawnItemsCount)
				{
					IsPlaying = false;
					onPlayLastElementFinished?.Invoke();
				}
			}));
		}
	}

	/// <summary>
	/// The item appears at its start, waits, flies along the Bezier curve and is removed where it lands.
	/// Real time, so items fly while the game is paused.
	/// </summary>
	private IEnumerator FlyCoroutine(FlyItemToUI item, Vector3 from, Vector3 control, Vector3 to, Action onLanded)
	{
		Transform itemTransform = item.transform;
		itemTransform.position = from;
		itemTransform.localScale = Vector3.zero;
		yield return new WaitForSecondsRealtime(m_AppearanceDelay);

		for (float t = 0f; t < m_AppearanceDuration; t += Time.unscaledDeltaTime)
		{
			itemTransform.localScale = m_Scale * (t / m_AppearanceDuration);
			yield return null;
		}
		itemTransform.localScale = m_Scale;

		yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(m_FlyDelay.x, m_FlyDelay.y));

		float duration = UnityEngine.Random.Range(m_FlyDuration.x, m_FlyDuration.y);
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			itemTransform.position = VectorExtension.GetBezierCurvePoint(from, control, to, t / duration);
			yield return null;
		}
		itemTransform.position = to;

		m_FlyItemToUI.Remove(item);
		Destroy(item.gameObject);
		onLanded();
	}
	
	/// <summary>
	/// One batch of items flies to the target object.
	/// </summary>
	public void Spawn(double amount, GameObject target, bool notUseRay)
	{
		m_EFlyItemFinishPositionType = EFlyItemFinishPositionType.FixedPosition;
		m_FinishFixedPosition = target.transform.position;
		Play(null, null, notUseRay);
	}

	/// <summary>
	/// The given count of batches more fly to the target, spread over the progress time.
	/// </summary>
	public void SpawnMultiplied(double amount, GameObject target, int count, float progress)
	{
		StartCoroutine(SpawnMultipliedCoroutine(amount, target, count, progress));
	}

	private IEnumerator SpawnMultipliedCoroutine(double amount, GameObject target, int count, float progress)
	{
		for (int i = 0; i < count; i++)
		{
			yield return new WaitForSecondsRealtime(progress / count);
			Spawn(amount, target, true);
		}
	}

	/// <summary>
	/// The time until the last item of the batches lands.
	/// </summary>
	public float GetItemTweenDuration(float progress, int count)
	{
		return (count > 0 ? progress : 0f) + m_AppearanceDelay + m_AppearanceDuration + m_FlyDelay.y + m_FlyDuration.y;
	}

	#endregion
	
	#region MonoBehaviour

	private void OnEnable()
	{
		Clear();
	}
	
	private void OnApplicationPause(bool pause)
	{

	}
	#endregion

	/// <summary>
	/// Stops the flights and removes the items in the air; their callbacks are not called.
	/// </summary>
	public void Clear()
	{
		StopAllCoroutines();
		if (m_FlyItemToUI != null)
			foreach (FlyItemToUI item in m_FlyItemToUI)
				Destroy(item.gameObject);
		m_FlyItemToUI = new List<FlyItemToUI>();
		IsPlaying = false;
	}
}
