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
	/// <summary>Set by the module: a plug takes a finger only while its clicks are enabled.</summary>
	public bool clickEnabled { get; set; }
	/// <summary>The collider the socket looks for.</summary>
	public Collider Collider => BoxColliders[0];

	private void Awake()
	{
		BoxColliders = GetComponents<BoxCollider>();
		m_startRotation = transform.rotation;
		m_startLayerMaskValue = gameObject.layer;
	}

	private void Start()
	{
		m_lastPosition = transform.position;
	}

	/// <summary>
	/// Takes zoom state, drag settings and insert settings from the caller.
	/// </summary>
	public void InitPlug(IPlugZoomState plugZoomState, PlugDragSettings plugDragSettings,
						PlugInsertSettings plugInsertSettings)
	{
		m_plugZoomState = plugZoomState;
		m_plugDragSettings = plugDragSettings;
		m_plugInsertSettings = plugInsertSettings;
		DisableEventListeners();
		LeanTouch.OnFingerDown += OnFingerDown;
		LeanTouch.OnFingerSet += OnFingerSet;
		LeanTouch.OnFingerUp += OnFingerUp;
	}

	public void DisablePlug()
	{
		clickEnabled = false;
		SetSelect(false);
		DisableEventListeners();
	}

	private void DisableEventListeners()
	{
		LeanTouch.OnFingerDown -= OnFingerDown;
		LeanTouch.OnFingerSet -= OnFingerSet;
		LeanTouch.OnFingerUp -= OnFingerUp;
	}

	/// <summary>A selected plug leaves the raycasts' layer so the drag surface is found under it.</summary>
	private void SetSelect(bool isSelect)
	{
		m_isSelected = isSelect;
		gameObject.layer = isSelect ? 2 : m_startLayerMaskValue;
	}

	/// <summary>The rope stretches no longer than its maximum length from where it is fixed.</summary>
	private void SetRopeSize()
	{
		if (m_optionalWire == null)
			return;
		Vector3 anchor = m_optionalWire.transform.position;
		Vector3 offset = transform.position - anchor;
		m_isFullLength = offset.magnitude >= m_maxLength;
		if (m_isFullLength)
			transform.position = anchor + offset.normalized * m_maxLength;
	}

	private void SetInsertPlugState(bool isInsert)
	{
		m_isInserted = isInsert;
		if (!isInsert)
			return;
		DisableEventListeners();
		m_finalPosition = m_fixedSocket.ConnectablePoint.position;
		PlayPlugAnimation(m_finalPosition, m_fixedSocket.ConnectablePoint.eulerAngles);
	}

	/// <summary>Moves and turns the plug into the socket, then reports the insert.</summary>
	private void PlayPlugAnimation(Vector3 position, Vector3 rotation)
	{
		m_sequence?.Kill();
		transform.DOMove(position, m_plugInsertSettings.animTime);
		transform.DORotate(rotation, m_plugInsertSettings.animTime);
		m_sequence = DOTween.Sequence().InsertCallback(m_plugInsertSettings.animTime, () => OnPlugInsert?.Invoke(this));
	}

	/// <summary>
	/// Lean Touch finger down, set and up callbacks.
	/// </summary>
	private void OnFingerDown(LeanFinger finger)
	{
		GameModeModule.ZoomState zoom = m_plugZoomState.ZoomState;
		if (!clickEnabled || m_isInserted || zoom == GameModeModule.ZoomState.ZoomInProcess || zoom == GameModeModule.ZoomState.ZoomOutProcess)
			return;
		Ray ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);
		if (Physics.Raycast(ray, out RaycastHit hit, 100f) && hit.transform == transform)
		{
			m_sequence?.Kill();
			m_lastPosition = transform.position;
			SetSelect(true);
		}
	}

	/// <summary>The plug follows the finger over the drag surface, raised above it, turning back upright.</summary>
	private void OnFingerSet(LeanFinger finger)
	{
		if (!m_isSelected)
			return;
		Ray ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);
		if (!Physics.Raycast(ray, out RaycastHit hit, 100f, m_plugDragSettings.layerMask))
			return;
		Vector3 target = hit.point - ray.direction.normalized * m_plugDragSettings.upMultiple;
		transform.position = Vector3.Lerp(transform.position, target, Mathf.Clamp01(m_plugDragSettings.speed * Time.deltaTime));
		transform.rotation = Quaternion.Slerp(transform.rotation, m_startRotation, Mathf.Clamp01(m_plugDragSettings.backRotationSpeed * Time.deltaTime));
		SetRopeSize();
	}

	/// <summary>Released at its socket the plug goes in; elsewhere it goes back where it was picked up.</summary>
	private void OnFingerUp(LeanFinger finger)
	{
		if (!m_isSelected)
			return;
		SetSelect(false);
		if (m_fixedSocket.IsHit(this))
		{
			SetInsertPlugState(true);
			return;
		}
		m_sequence?.Kill();
		Vector3 lifted = m_lastPosition + (transform.position - m_lastPosition).normalized * m_backOffset;
		transform.DOMove(lifted, m_backTime).OnComplete(() => transform.DOMove(m_lastPosition, m_backTime));
		transform.DORotate(m_startRotation.eulerAngles, m_backTime);
	}

	/// <summary>The plug's collider size in the world.</summary>
	public Vector3 GetAbsoluteSizeOfPlug() => Vector3.Scale(BoxColliders[0].size, transform.lossyScale);
}
