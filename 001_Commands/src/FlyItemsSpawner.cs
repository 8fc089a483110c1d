using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Raldetra.Attributes;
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
	[DrawIf("EFlyItemFinishPositionType", new object[] { 1 }, DrawIfComparisonType.Equals, false)]
	protected RectTransform m_UITargetElement;
	[SerializeField]
	protected Vector3 m_FinishFixedPosition;

	private List<FlyItemToUI> m_FlyItemToUI;
	
	#endregion

	#region Properties

	public EFlyItemStartPositionType EFlyItemStartPositionType { set {} }

	public Vector3 StartPosition 
	{ 
		get => default(Vector3); 
		set {} 
	}
	
	public Transform StartPositionTransformAnchor 
	{ 
		get => default(Transform);
		set {}
	}
	
	public float SpawnMaxOffset 
	{ 
		get => 0; 
		set {}
	}
	
	public EFlyItemFinishPositionType EFlyItemFinishPositionType { set {} }

	public RectTransform UITargetElement => default(RectTransform);

	public Vector3 FinishFixedPosition 
	{ 
		get => default(Vector3);
		set {}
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
	}
	
	#endregion
	
	#region MonoBehaviour

	private void OnEnable()
	{

	}
	
	private void OnApplicationPause(bool pause)
	{

	}
	#endregion

	public void Clear()
	{

	}
}
