/*
 * Describes one tool for a module type: its level, the level that gives it, its prefab and
 * progress sprites, and soldering-only view settings. As a gift, it becomes an InstrumentData item
 * that carries these settings.
 */
using System;
using Model.Item;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

[Serializable, CreateAssetMenu]
public class ModuleInstrument : GiftConfig
{
	public ModuleType ModuleType;
	public int InstrumentLevel;
	public int LevelId;
	public Sprite progressBackgroundSprite;
	public Sprite progressFillSprite;
	[FormerlySerializedAs("InstrumentView")] public Instrument Prefab;
	[Header("Greenhouse specific")]
	public int Productivity;
	[Header("Soldering specific")]
	[SerializeField] private float m_multipleScale;
	[SerializeField] private bool m_needOverrideRotation;
	[SerializeField] private Vector3 m_overrideRotation;
	public InstrumentOptions options = new InstrumentOptions();

	/// <summary>How the tool is given and the scales of its 3D preview in a gift (ToolPreview).</summary>
	[Serializable]
	public class InstrumentOptions
	{
		public StatusOption Status;
		public float ItemDetailScaleDefault = 1f;
		public float ItemDetailScaleCase = 1f;
	}

	/// <summary>
	/// Not stackable, so each tool stays its own item; the rotation settings are left out of JSON.
	/// </summary>
	public class InstrumentData : Model.Item.Item, IItemView
	{
		public override bool Stackable => false;
		public float MultipleScale { get; set; }
		[JsonIgnore]
		public bool NeedOverrideRotation { get; set; }
		[JsonIgnore]
		public Vector3 OverrideRotation { get; set; }
	}
	public override IItem GetGiftItem()
	{
		return new InstrumentData()
		{
			Id = m_id,
			Value = 1,
			MultipleScale = m_multipleScale,
			NeedOverrideRotation = m_needOverrideRotation,
			OverrideRotation = m_overrideRotation
		};
	}

	private InstrumentData _itemData;
	public IItemView GetItemView()
	{
		// Built on the first call and reused after that.
		_itemData ??= (InstrumentData)GetGiftItem();
		return _itemData;
	}

	[ContextMenu("Fix ID by Name")]
	private void FixIdByName()
	{
	}

	[ContextMenu("Fix Level by NameSuffix")]
	private void FixLevelByNameSuffix()
	{
	}
}
