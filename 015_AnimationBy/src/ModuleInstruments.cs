using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class ModuleInstruments : ScriptableObject
{
	[SerializeField] public List<ModuleInstrument> Configs;

	/// <summary>The module and its part being worked with a tool now.</summary>
	[NonSerialized] public ModuleClass CurrentModule;

	[NonSerialized] public GameObject InteractObject;

	/// <summary>The soldering iron's levels reached, each with the level it became available at.</summary>
	[NonSerialized] public List<ToolProgress> CompletedToolLevels = new List<ToolProgress>();

	/// <summary>
	/// The soldering iron's next level, reached at the completed level; null when every level is
	/// reached or none comes at that level.
	/// </summary>
	public ToolProgress? AddSolderingIronLevel(int completedLevel)
	{
		ModuleInstrument next = SolderingConfigs.Skip(CompletedToolLevels.Count).FirstOrDefault();
		if (next == null || next.LevelId > completedLevel)
			return null;
		var progress = new ToolProgress { Level = CompletedToolLevels.Count + 1, tool = next, LevelAvailable = completedLevel };
		CompletedToolLevels.Add(progress);
		return progress;
	}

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
				_solderingConfigs = Configs.FindAll(p => p.ModuleType == ModuleType.SolderingIron);
				_solderingConfigs.Sort((x, y) => x.LevelId.CompareTo(y.LevelId));
			}

			return _solderingConfigs;
		}
	}

	/// <summary>
	/// The highest-level tool of the module type that the tool box level reaches, or null.
	/// </summary>
	public ModuleInstrument GetTool(ModuleType moduleType, int toolBoxLevel)
	{
		if (!_listSorted)
			SortConfigs();
		return Configs.LastOrDefault(c => c.ModuleType == moduleType && c.InstrumentLevel <= toolBoxLevel);
	}

	private void OnEnable()
	{
		_listSorted = false;
		_solderingConfigs = null;
	}

	/// <summary>
	/// Progress is measured from the highest soldering config below levelId, so a tool at exactly
	/// levelId is not counted.
	/// </summary>
	public ToolProgress GetSolderingIronProgress(int levelId, Func<int, int, int> getGiftLevelsBetweenLevel)
	{
		var levelInfo = new ToolProgress();
		var tool = Configs.Where(p => p.ModuleType == ModuleType.SolderingIron).Where(s => s.LevelId < levelId)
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
		var nextLevelId = Configs.Where(p => p.ModuleType == ModuleType.SolderingIron).Where(s => s.LevelId > tool.LevelId)
			.OrderBy(s => s.LevelId).FirstOrDefault()?.LevelId ?? -1;
		// nextProgress is the percent still to go to the next soldering config; with none left it
		// is always zero.
		if (nextLevelId != -1)
			levelInfo.nextProgress =
				(getGiftLevelsBetweenLevel(tool.LevelId, nextLevelId) / multipleScale) * 100 -
				levelInfo.currentProgress;
		else
			levelInfo.nextProgress = (levelInfo.Level / multipleScale) * 100 - levelInfo.currentProgress;

		return levelInfo;
	}

	[ContextMenu("SortConfigs")]
	private void SortConfigs()
	{
		Configs.Sort(SortByLevelIndex);
		_listSorted = true;
	}

	/// <summary>By instrument level, then by the level that gives the tool.</summary>
	private int SortByLevelIndex(ModuleInstrument x, ModuleInstrument y)
	{
		int byLevel = x.InstrumentLevel.CompareTo(y.InstrumentLevel);
		return byLevel != 0 ? byLevel : SortByLevelId(x, y);
	}

	private int SortByLevelId(ModuleInstrument x, ModuleInstrument y)
	{
		return x.LevelId.CompareTo(y.LevelId);
	}

	[Serializable]
	public struct ToolProgress
	{
		public int Level;
		public ModuleInstrument tool;
		public float currentProgress;
		public float nextProgress;
		public int LevelAvailable;
	}

	public ModuleInstrument GetItemById(string id)
	{
		return Configs.FirstOrDefault(c => c.m_id == id);
	}
}
