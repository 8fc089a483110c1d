using System;
using System.Linq;
using Lean.Touch;
using Model.Item;
using Model.User;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;
using Zenject;

[Serializable]
public class InstrumentsController
{
	public const float DefaultInstrumentDelay = 0.4f;

	[SerializeField]
	private ModuleInstruments _insturmentsConfig;

	private Instrument _curActiveInstrument;
	private IDisposable m_curModuleInstrumentCompletion;
	private IDisposable m_removeInstrumentAwaiter;

	public ModuleInstruments InstrumentsConfig => _insturmentsConfig;

	[Inject]
	private User m_user;

	[Inject]
	private Camera m_camera;

	private ModuleClass m_curModule;

	public Instrument CurrentInstrument => _curActiveInstrument;

	public void Init()
	{
		LeanTouch.OnFingerSet -= OnFingerSet;
		LeanTouch.OnFingerSet += OnFingerSet;
	}

	/// <summary>
	/// Ends the interaction of the current tool: it disappears and is removed after the default
	/// delay. Only the module that holds the tool ends it, unless forced.
	/// </summary>
	public void TryStopInteract(ModuleClass moduleClass, GameObject interactObject, bool force = false)
	{
		if (_curActiveInstrument == null || (!force && moduleClass != m_curModule))
			return;
		TryDestroyCurrentInstrument(DefaultInstrumentDelay);
	}

	/// <summary>
	/// Shows the tool that the module needs at the part it touches, or moves the tool it already
	/// shows there. False when the module needs no tool.
	/// </summary>
	public bool TryStartInteract(ModuleClass moduleClass, GameObject interactObject)
	{
		if (_curActiveInstrument != null && m_curModule == moduleClass)
			return _curActiveInstrument.ContinueInteract(moduleClass, interactObject);

		var tool = GetEquippedTool(moduleClass.ModuleType);
		if (tool == null || tool.Prefab == null)
			return false;

		TryDestroyCurrentInstrument(0f);
		m_curModule = moduleClass;
		_curActiveInstrument = Object.Instantiate(tool.Prefab, moduleClass.transform);
		_curActiveInstrument.transform.position = interactObject != null ? interactObject.transform.position : moduleClass.transform.position;
		_curActiveInstrument.OnEndInteract += OnEndInteractCurInstrument;
		_curActiveInstrument.StartInteract(moduleClass, interactObject, true);

		Action<ModuleClass> onCompleted = _ => OnActiveModuleCompleted(true);
		moduleClass.OnCompleted += onCompleted;
		m_curModuleInstrumentCompletion = Disposable.Create(() => moduleClass.OnCompleted -= onCompleted);
		return true;
	}

	private void OnEndInteractCurInstrument(Instrument instrument)
	{
		instrument.OnEndInteract -= OnEndInteractCurInstrument;
		m_curModuleInstrumentCompletion?.Dispose();
		m_curModuleInstrumentCompletion = null;
	}

	/// <summary>
	/// The tool plays its disappearing and is destroyed after the delay.
	/// </summary>
	public void TryDestroyCurrentInstrument(float delay = 0f, bool firstCall = true)
	{
		if (_curActiveInstrument == null)
			return;

		var instrument = _curActiveInstrument;
		_curActiveInstrument = null;
		m_curModule = null;
		m_removeInstrumentAwaiter?.Dispose();
		if (instrument.IsInteraction.Value)
			instrument.StartDisappear();
		else
			OnEndInteractCurInstrument(instrument);
		Object.Destroy(instrument.gameObject, delay);
	}

	public void OnActiveModuleCompleted(bool moduleCompleted)
	{
		TryDestroyCurrentInstrument(moduleCompleted ? DefaultInstrumentDelay : 0f);
	}

	/// <summary>
	/// The tool works faster by its level: level 0 at speed 1, each level above adds a half.
	/// </summary>
	public float GetSpeed(ModuleType moduleType, int levelId)
	{
		var tool = GetEquippedTool(moduleType);
		return tool == null ? 1f : 1f + 0.5f * tool.InstrumentLevel;
	}

	public ModuleInstrument GetEquippedToolByToolId(string itemId)
	{
		return m_user.HasItem(itemId) ? _insturmentsConfig.GetItemById(itemId) : null;
	}

	/// <summary>
	/// The user's best tool for the module type: the equipped one, else the highest owned one,
	/// else the base tool of that type; null when the module needs no tool.
	/// </summary>
	private ModuleInstrument GetEquippedTool(ModuleType moduleType)
	{
		var owned = m_user.GetItems<ModuleInstrument.InstrumentData>()
			.Select(GetModuleInstrumentByItem)
			.Where(tool => tool != null && tool.ModuleType == moduleType)
			.ToList();
		var equipped = owned.FirstOrDefault(tool => m_user.GetEquippedItems(typeof(ModuleInstrument.InstrumentData)).Any(item => item.Id == tool.m_id));
		return equipped
		       ?? owned.OrderBy(tool => tool.InstrumentLevel).LastOrDefault()
		       ?? _insturmentsConfig.GetTool(moduleType, 0);
	}

	private ModuleInstrument GetModuleInstrumentByItem(IItem item)
	{
		return _insturmentsConfig.GetItemById(item.Id);
	}

	/// <summary>The tool follows the finger at its depth before the camera.</summary>
	private void OnFingerSet(LeanFinger finger)
	{
		if (_curActiveInstrument == null || m_camera == null)
			return;
		float depth = Vector3.Dot(_curActiveInstrument.transform.position - m_camera.transform.position, m_camera.transform.forward);
		var ray = m_camera.ScreenPointToRay(finger.ScreenPosition);
		_curActiveInstrument.transform.position = ray.GetPoint(depth / Mathf.Max(0.0001f, Vector3.Dot(ray.direction, m_camera.transform.forward)));
	}

	/// <summary>
	/// Returns the highest soldering config above the first owned iron's level and no higher than
	/// the best owned level, or null when none qualifies.
	/// </summary>
	private ModuleInstrument GetSolderingIronTool()
	{
		var soldList = _insturmentsConfig.SolderingConfigs;
		// With fewer than two soldering configs there is no level above another to upgrade to.
		if (soldList.Count < 2) return null;
		var ownedTools = m_user.GetItems<Model.Item.Item>().Where(s => GetModuleInstrumentByItem(s)?.ModuleType == ModuleType.SolderingIron)
			.Select(ei => GetModuleInstrumentByItem(ei)).ToList();
		// The first owned iron is the lower bound, so an iron that is only owned but not first can
		// still be the result.
		var firstLevelInstrument = ownedTools.FirstOrDefault();
		if (firstLevelInstrument == null) return null;
		var higherTools = soldList.Where(s => s.LevelId > firstLevelInstrument.LevelId);
		var maxOpenedLevel = ownedTools.Max(s => s.LevelId);
		// Only levels strictly above the first owned iron count; owning one iron alone therefore
		// yields null.
		return higherTools.Where(s => s.LevelId <= maxOpenedLevel).OrderBy(s => s.LevelId).LastOrDefault();
	}
}
