using System;
using System.Collections.Generic;
using System.Linq;
using Gifts.View;
using UnityEngine;

[CreateAssetMenu]
public class ModuleInstruments : ScriptableObject
{
	[SerializeField] public List<ModuleInstrument> Configs;

	[NonSerialized]
	private bool _listSorted;
	
	[NonSerialized]
	private List<ModuleInstrument> _solderingConfigs;

	/// <summary>
	/// Built and sorted by LevelId on first access only; later changes to Configs are not
	/// reflected.
	/// </summary>
	public List<ModuleInstrument> SolderingConfigs
	{
		get
		{
			if (_solderingConfigs == null)
			{
				_solderingConfigs = Configs.FindAll(p => p.ModuleType == ModuleType.ManualSolder);
				_solderingConfigs.Sort((x, y) => x.LevelId.CompareTo(y.LevelId));
			}

			return _solderingConfigs;
		}
	}

	public ModuleInstrument GetTool(ModuleType moduleType, int toolBoxLevel)
	{
		return null;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Progress is measured from the highest soldering config below levelId, so a tool at exactly
	/// levelId is not counted.
	/// </summary>
	public ToolProgress GetSolderingIronProgress(int levelId, Func<int, int, int> getGiftLevelsBetweenLevel)
	{
		var levelInfo = new ToolProgress();
		var tool = Configs.Where(p => p.ModuleType == ModuleType.ManualSolder).Where(s => s.LevelId < levelId)
			.OrderBy(s => s.LevelId).LastOrDefault();
		// Before the first soldering level the result is all zero with no tool.
		if (tool == null)
		{
			Debug.Log("tool == null");
			return levelInfo;
		}
		// A zero scale makes the percentages infinite or NaN.
		var multipleScale = ((ModuleInstrument.InstrumentData)tool.GetItemView()).MultipleScale;
		levelInfo.Level = getGiftLevelsBetweenLevel(tool.LevelId, levelId);
		levelInfo.tool = tool;
		// Example: 3 levels gained with scale 6 gives 50.
		levelInfo.currentProgress = (levelInfo.Level / multipleScale) * 100;
		var ntol = Configs.Where(p => p.ModuleType == ModuleType.ManualSolder).Where(s => s.LevelId > tool.LevelId)
			.OrderBy(s => s.LevelId).FirstOrDefault()?.LevelId ?? -1;
		// nextProgress is the percent still to go to the next soldering config; with none left it
		// is always zero.
		if (ntol != -1)
			levelInfo.nextProgress =
				(getGiftLevelsBetweenLevel(tool.LevelId, ntol) / multipleScale) * 100 -
				levelInfo.currentProgress;
		else
			levelInfo.nextProgress = (levelInfo.Level / multipleScale) * 100 - levelInfo.currentProgress;

		return levelInfo;
	}

	[ContextMenu("SortConfigs")]
	private void SortConfigs()
	{
	}

	private int SortByLevelIndex(ModuleInstrument x, ModuleInstrument y)
	{
		return 0;
	}

	private int SortByLevelId(ModuleInstrument x, ModuleInstrument y)
	{
		return 0;
	}

	[Serializable]
	public struct ToolProgress
	{
		public int Level;
		public ModuleInstrument tool;
		public float currentProgress;
		public float nextProgress;
	}

	public ModuleInstrument GetItemById(string id)
	{

		return null;
	}
}
