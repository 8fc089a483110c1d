/*
 * Stacks the listed cables upward from the first cable's position and starts each one. It then
 * listens for chip inserts, and once inserts of listed cables reach the list's count, it tries to
 * complete the module.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConnectAPlug : ModuleClass
{
	[SerializeField, Header("Scene Setup")] private List<InsertChip.Chip> m_cables;
	[SerializeField, Header("Parameters")] private float m_maxSize = 15f;
	[SerializeField] private float m_yOffset = 0.095f;
	private float m_offset;
	private InsertChip.Chip m_startCable;
	private int m_plugCount;
	public override ModuleType ModuleType => ModuleType.ConnectAPlug;

	public override void StartModule()
	{
		base.StartModule();
		InsertChip.Chip.OnInsert += OnInsert;
		m_plugCount = 0;
		m_offset = 0f;
		// Set before the loop because SetCablePosition reads it; the first cable gets offset 0 and
		// so stays where it is.
		m_startCable = m_cables.Count > 0 ? m_cables[0] : null;
		foreach (var cable in m_cables)
		{
			SetCablePosition(cable, m_offset);
			// Each next cable sits one step higher: with 0.095 and three cables, the offsets are
			// 0, 0.095 and 0.19.
			m_offset += m_yOffset;
			cable.StartModule();
		}
	}

	public override void DeactivateModule()
	{
		base.DeactivateModule();
		InsertChip.Chip.OnInsert -= OnInsert;
		foreach (var cable in m_cables)
			cable.DeactivateModule();
	}

	private void SetCablePosition(InsertChip.Chip cable, float offset)
	{
		// The cables line up above the first one.
		cable.transform.position = m_startCable.transform.position + Vector3.up * offset;
	}

	private void OnInsert(InsertChip.Chip cable)
	{
		// Inserts of chips that are not in this module's list are ignored.
		if (!m_cables.Contains(cable))
			return;
		m_plugCount++;
		if (m_plugCount >= m_cables.Count)
			TryCompleteModule();
	}

	public override void ForceCompleteModule()
	{
		foreach (var cable in m_cables)
			cable.ForceCompleteModule();
		TryCompleteModule();
	}
}
