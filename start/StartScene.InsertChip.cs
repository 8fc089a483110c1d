using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	/// <summary>The hourglass, the chip to insert and the plug cables, each a module level's bomb as its prefab holds it.</summary>
	public static partial class StartScene
	{
		/// <summary>An hourglass cut open with five balls above its finish trigger; four of them in the trigger finish it.</summary>
		private static HourGlassScript HourGlassModule(GameObject level)
		{
			GameObject module = Child(level, "HourGlass", Vector3.zero);
			GameObject finish = Child(module, "FinishTrigger", new Vector3(0f, -2f, 0f));
			finish.AddComponent<BoxCollider>().isTrigger = true;
			var trigger = finish.AddComponent<TriggerEventsWithoutStay>();
			GameObject balls = Child(module, "Balls", new Vector3(0f, 2f, 0f));
			for (int i = 0; i < 5; i++)
			{
				GameObject ball = Child(balls, "Ball" + i, new Vector3(i * 0.3f - 0.6f, 0f, 0f));
				ball.AddComponent<SphereCollider>();
				ball.AddComponent<Rigidbody>();
			}
			return module.AddComponent<HourGlassScript>()
				.Set("normalVersionMesh", Mesh(Child(module, "NormalMesh", new Vector3(0f, 0f, 1f))).gameObject)
				.Set("cutVersionMesh", Mesh(Child(module, "CutMesh", Vector3.zero)).gameObject)
				.Set("m_FinishTriggerEventsWithoutStay", trigger)
				.Set("m_BallsParentTransform", balls.transform)
				.Set("m_RequiredFinishPercent", 0.8f)
				.Set("m_StartDynamicFriction", 0.6f)
				.Set("m_FinishDynamicFriction", 1f);
		}

		/// <summary>A chip on the left, dragged into its socket on the right.</summary>
		private static InsertChip.Chip InsertChipModule(GameObject level)
		{
			GameObject module = Child(level, "InsertChip", Vector3.zero);
			GameObject socket = Part(module, "Socket", new Vector3(2f, 0f, 0f));
			GameObject chip = Child(module, "Chip", new Vector3(-2f, 0f, 0f));
			chip.AddComponent<BoxCollider>();
			Mesh(chip);
			return chip.AddComponent<InsertChip.Chip>()
				.Set("socket", socket.AddComponent<InsertChip.Socket>())
				.Set("setSettings", new InsertChip.ChipSetSettings { speed = 10f })
				.Set("m_workWithoutButtonOnStart", true);
		}

		/// <summary>Two plug cables lined up one above the other, each with its socket; the show settings the cables share.</summary>
		private static ConnectAPlug ConnectAPlugModule(GameObject level)
		{
			GameObject module = Child(level, "ConnectAPlug", Vector3.zero);
			module.AddComponent<Mechanics.ConnectAPlug.CableShowSettings>();
			var cables = new List<InsertChip.Chip>();
			for (int i = 0; i < 2; i++)
			{
				GameObject socket = Part(module, "PlugSocket" + i, new Vector3(2f, i * 2f, 0f));
				GameObject cable = Child(module, "Cable" + i, new Vector3(-2f, 0f, 0f));
				cable.AddComponent<BoxCollider>();
				cables.Add(cable.AddComponent<Mechanics.ConnectAPlug.Cable>()
					.Set("socket", socket.AddComponent<InsertChip.Socket>())
					.Set("setSettings", new InsertChip.ChipSetSettings { speed = 10f })
					.Set("m_workWithoutButtonOnStart", true));
			}
			return module.AddComponent<ConnectAPlug>()
				.Set("m_cables", cables)
				.Set("m_yOffset", 2f);
		}
	}
}
