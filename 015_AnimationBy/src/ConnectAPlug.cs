using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plug module; the serialized cable list must be filled in the scene before the module starts.
/// </summary>
public class ConnectAPlug : ModuleClass
{
	[SerializeField, Header("Scene Setup")] private List<InsertChip.Chip> m_cables;
	/// <summary>
	/// Default values apply only until overridden in the inspector.
	/// </summary>
	[SerializeField, Header("Parameters")] private float m_maxSize = 15f;
	[SerializeField] private float m_yOffset = 0.095f;
	private float m_offset;
	private InsertChip.Chip m_startCable;
	private int m_plugCount;
	/// <summary>
	/// Identifies this module to the shared module system as the plug type.
	/// </summary>
	public override ModuleType ModuleType => ModuleType.Plug;

	public override void StartModule()
	{
	}

	public override void DeactivateModule()
	{
	}

	/// <summary>
	/// Places a cable using the given offset value.
	/// </summary>
	private void SetCablePosition(InsertChip.Chip cable, float offset)
	{
	}

	/// <summary>
	/// Called for a cable when it gets inserted.
	/// </summary>
	private void OnInsert(InsertChip.Chip cable)
	{
	}

	public override void ForceCompleteModule()
	{
	}
}
