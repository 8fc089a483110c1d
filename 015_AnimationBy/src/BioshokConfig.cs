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

	public Material OnMaterialGlow => m_onMaterialGlow;
	public Material OffMaterial => m_offMaterial;

	public void UpdateMaterialGlow()
	{
	}
}
