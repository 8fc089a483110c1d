using System;
using DG.Tweening;
using Lean.Touch;
using Mechanics.ConnectAPlug.FixedPlugs;
using Obi;
using UnityEngine;

/// <summary>
/// Draggable plug paired with a serialized socket, with an optional Obi rope wire.
/// </summary>
public class FixedPlug : MonoBehaviour
{
	/// <summary>
	/// Static event, so listeners stay subscribed across all plugs and must unsubscribe themselves.
	/// </summary>
	public static event Action<FixedPlug> OnPlugInsert;
	[SerializeField] private FixedSocket m_fixedSocket;
	[SerializeField, Header("Optional Params")] private ObiRope m_optionalWire;

	[SerializeField, Header("Plug Parameters")] private float m_maxLength;
	/// <summary>
	/// Back offset and back time default to 0.25 each.
	/// </summary>
	[SerializeField] private float m_backOffset = 0.25f;
	[SerializeField] private float m_backTime = 0.25f;
	private bool m_isSelected;
	private bool m_isInserted;
	private bool m_isCanInsert;
	private bool m_isFullLength;
	/// <summary>
	/// Starts at 8 and is kept as a field, not a constant.
	/// </summary>
	private int m_startLayerMaskValue = 8;
	private Vector3 m_lastPosition;
	private Vector3 m_finalPosition;
	private Quaternion m_startRotation;
	private PlugDragSettings m_plugDragSettings;
	private PlugInsertSettings m_plugInsertSettings;
	private Sequence m_sequence;
	private IPlugZoomState m_plugZoomState;
	/// <summary>
	/// Setter is private, so other classes can only read the colliders.
	/// </summary>
	public BoxCollider[] BoxColliders { get; private set; }
	public bool IsInserted => m_isInserted;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Takes zoom state, drag settings and insert settings from the caller.
	/// </summary>
	public void InitPlug(IPlugZoomState plugZoomState, PlugDragSettings plugDragSettings,
						PlugInsertSettings plugInsertSettings)
	{
	}

	public void DisablePlug()
	{
	}

	private void DisableEventListeners()
	{
	}

	private void SetSelect(bool isSelect)
	{
	}

	private void SetRopeSize()
	{
	}

	private void SetInsertPlugState(bool isInsert)
	{
	}

	private void PlayPlugAnimation(Vector3 position, Vector3 rotation)
	{
	}

	/// <summary>
	/// Lean Touch finger down, set and up callbacks.
	/// </summary>
	private void OnFingerDown(LeanFinger finger)
	{
	}

	private void OnFingerSet(LeanFinger finger)
	{
	}

	private void OnFingerUp(LeanFinger finger)
	{
	}
}
