/*
 * Builds the slot machine object under the given level and returns its SlotMachine component. The
 * machine has a config of ten items, three rolls that each show one item, a body, a neon and a
 * handle, and the component is wired to all of them. Every roll and the machine itself hold the
 * same config instance.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>
		/// The slot machine: its body with the neon, the handle the player pulls and three rolls, each
		/// showing its value's item from the config of the values 0 to 9.
		/// </summary>
		private static SlotMachine SlotMachineModule(GameObject level)
		{
			GameObject machine = Child(level, "SlotMachine", Vector3.zero);
			var items = new List<SlotMachineConfig.SlotItem>();
			// Ids run from 0 to 9, matching the m_numberBounds of (0, 9) set on the machine below.
			for (int id = 0; id < 10; id++)
				items.Add(new SlotMachineConfig.SlotItem { Id = id, Icon = new Sprite { name = "Slot" + id } });
			var config = ScriptableObject.CreateInstance<SlotMachineConfig>();
			config.SlotItemDatas = items.ToArray();

			var rolls = new List<SlotMachineRoll>();
			for (int i = 0; i < 3; i++)
			{
				// x = -1 + i places the three rolls at -1, 0 and 1, centred on the machine.
				GameObject roll = Child(machine, "Roll" + i, new Vector3(-1f + i, 0f, 0f));
				var item = Child(roll, "Item", Vector3.zero).AddComponent<SlotMachineItem>()
					.Set("m_text", Child(roll, "Text", Vector3.zero).AddComponent<TextMeshPro>())
					.Set("m_icon", Child(roll, "Icon", Vector3.zero).AddComponent<SpriteRenderer>());
				rolls.Add(roll.AddComponent<SlotMachineRoll>()
					.Set("m_config", config)
					.Set("m_item", item)
					.Set("m_spinTime", 0.5f));
			}

			// The body sits 0.5 behind the rolls on z, and this object is what
			// m_slotMachineMaterial receives.
			GameObject body = Child(machine, "Body", new Vector3(0f, 0f, 0.5f));
			body.AddComponent<MeshRenderer>();
			GameObject handle = Part(machine, "Handle", new Vector3(2f, 0f, 0f));
			return machine.AddComponent<SlotMachine>()
				.Set("rollSound", "sound_5")
				.Set("m_enableMaterial", new Material((Shader)null) { name = "Enabled" })
				.Set("m_disableMaterial", new Material((Shader)null) { name = "Disabled" })
				.Set("m_slotMachineMaterial", body)
				.Set("m_neon", Child(machine, "Neon", new Vector3(0f, 1.5f, 0f)))
				.Set("m_neonCurve", new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(0.3f, 1f)))
				.Set("m_defaultColor", new Color(0.8f, 0.2f, 0.6f))
				.Set("m_handle", handle)
				.Set("m_interactObjects", new[] { handle })
				.Set("m_config", config)
				.Set("m_rolls", rolls)
				.Set("m_numberBounds", new Vector2Int(0, 9));
		}
	}
}
