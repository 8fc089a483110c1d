using System;
using System.Linq;
using Model.DialogQueue;
using Model.Item;
using UnityEngine;
using Zenject;

[Serializable]
public class InstrumentsController
{
	public const float DefaultInstrumentDelay = 0.4f;

	[SerializeField]
	private ModuleInstruments _insturmentsConfig;

	private Instrument _curActiveInstrument;
	private IDisposable m_curModuleInsturmentCompletion;
	private IDisposable m_removeInstrumentAwaiter;

	public ModuleInstruments InstrumentsConfig => _insturmentsConfig;

	public void Init()
	{
	}

	public void TryStopInteract(ModuleClass moduleClass, GameObject interactObject, bool force = false)
	{
	}

	public bool TryStartInteract(ModuleClass moduleClass, GameObject interactObject)
	{
		return false;
	}

	private void OnEndInteractCurInstrument(Instrument instrument)
	{
	}

	public void TryDestroyCurrentInstrument(float delay = 0f, bool firstCall = true)
	{
	}

	public void OnActiveModuleCompleted(bool moduleCompleted)
	{
	}

	public float GetSpeed(ModuleType moduleType, int levelId)
	{
		return 0f;
	}

	public ModuleInstrument GetEquipedToolByToolId(string itemId)
	{
		return null;
	}

	private ModuleInstrument GetEquipedTool(ModuleType moduleType)
	{
		return null;
	}

	private ModuleInstrument GetModuleInstrumentByItem(IItem item)
	{
		return null;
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
		var ownedTools = Model.Instance.account.inventory.FindAllGroup<Model.Item.Item>(s => GetModuleInstrumentByItem(s)?.ModuleType == ModuleType.ManualSolder)
			.Select(ei => GetModuleInstrumentByItem(ei)).ToList();
		// The first owned iron is the lower bound, so an iron that is only owned but not first can
		// still be the result.
		var firstLevelInstrument = ownedTools.FirstOrDefault();
		if (firstLevelInstrument == null) return null;
		var ntols = soldList.Where(s => s.LevelId > firstLevelInstrument.LevelId);
		var maxOpenedLevel = ownedTools.Max(s => s.LevelId);
		// Only levels strictly above the first owned iron count; owning one iron alone therefore
		// yields null.
		var ntool = ntols.Where(s => s.LevelId <= maxOpenedLevel).OrderBy(s => s.LevelId).LastOrDefault();
		return ntool;
	}
}
