using UnityEngine;

/// <summary>
/// Asset menu entry so designers can create this config from the editor's Create menu.
/// </summary>
[CreateAssetMenu(menuName = "Configs/BioshokConfig")]
public class BioshokConfig : ScriptableObject
{
	[SerializeField] private Material m_onMaterialGlow;
	[SerializeField] private Material m_offMaterial;
	[SerializeField] private AnimationCurve m_glowCurve;
	[SerializeField] private Vector3Int[] m_directions = { Vector3Int.up, Vector3Int.right, Vector3Int.down, Vector3Int.left };

	public Material OnMaterialGlow => m_onMaterialGlow;
	public Material OffMaterial => m_offMaterial;
	/// <summary>The steps from a tile to its four neighbours.</summary>
	public Vector3Int[] Directions => m_directions;

	/// <summary>The glow material pulses with the curve over time (its length is one pulse).</summary>
	public void UpdateMaterialGlow()
	{
		float length = m_glowCurve.length > 0 ? m_glowCurve[m_glowCurve.length - 1].time : 0f;
		float glow = m_glowCurve.Evaluate(length > 0f ? Time.time % length : 0f);
		m_onMaterialGlow.SetFloat("_Glow", glow);
	}
}
