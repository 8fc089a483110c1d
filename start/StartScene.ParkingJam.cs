using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	/// <summary>The parking jam: a cross screw holds three cars in; the Ikea assembly; each a module level's bomb as its prefab holds it.</summary>
	public static partial class StartScene
	{
		/// <summary>
		/// The jam's scene, its pool and its hint, the cross screw and three cars, each with its config and
		/// the body its prototype gives: one that drives out, a block that hides and a red one that rises away.
		/// </summary>
		private static ScrewCross ScrewCrossModule(GameObject level)
		{
			GameObject jam = Child(level, "ParkingJam", Vector3.zero);
			jam.AddComponent<ParkingJamSceneController>();
			jam.AddComponent<ScrewDriverBehaviour>();
			var cars = new List<ParkingJamItem>();
			foreach (var type in new[] { ParkingJamItemType.FourDirect, ParkingJamItemType.Block, ParkingJamItemType.Red })
			{
				GameObject body = EngineHost.CreatePrefab("CarBody");
				Mesh(body);
				var config = ScriptableObject.CreateInstance<ParkingJamItemConfig>();
				config.Type = type;
				config.MoveSpeed = 1.5f;
				config.TargetShape = new ParkingJamItemConfig.Shape { RShape = new List<Vector2Int> { new Vector2Int(0, 0), new Vector2Int(0, 1) } };
				config.Protatypes = new List<ParkingJamItemConfig.Protatype> { new ParkingJamItemConfig.Protatype { Length = 2, Item = body } };
				GameObject car = Child(jam, "Car" + type, new Vector3(cars.Count * 2f - 2f, -3f, 0f));
				GameObject mesh = Child(car, "Mesh", Vector3.zero);
				Mesh(Child(mesh, "CarBody", Vector3.zero));
				cars.Add(car.AddComponent<ParkingJamItem>()
					.Set("m_mesh", mesh)
					.Set("m_animator", car.AddComponent<Animator>())
					.Set("m_rigidbody", car.AddComponent<Rigidbody>())
					.Set("m_config", config));
			}
			jam.AddComponent<ParkingJamUiController>()
				.Set("m_hint", Inactive(jam, "Hint"))
				.Set("m_items", cars.ToArray());

			GameObject screw = Child(jam, "ScrewCross", new Vector3(0f, 1f, 0f));
			screw.AddComponent<BoxCollider>();
			return screw.AddComponent<ScrewCross>()
				.Set("m_leinghtBolt", 3f)
				.Set("m_fx", Inactive(screw, "ScrewFx"));
		}

		/// <summary>
		/// A shelf of three parts: two come apart to their places below it, the top one stays; each
		/// place is the trigger its part is dragged into.
		/// </summary>
		private static Ikea IkeaModule(GameObject level)
		{
			GameObject module = Child(level, "Ikea", Vector3.zero);
			var items = new List<IkeaPartItem>();
			foreach (var (name, place, away) in new[] { ("PartA", new Vector3(-1f, 0f, 0f), new Vector3(-3f, -2f, 0f)), ("PartB", new Vector3(1f, 0f, 0f), new Vector3(3f, -2f, 0f)), ("PartTop", new Vector3(0f, 1f, 0f), new Vector3(0f, 1f, 0f)) })
			{
				GameObject holder = Child(module, "Ikea" + name, Vector3.zero);
				GameObject part = Child(holder, name, place);
				part.AddComponent<BoxCollider>();
				Mesh(part);
				GameObject placed = Child(holder, name + "Place", place);
				placed.AddComponent<BoxCollider>().isTrigger = true;
				items.Add(holder.AddComponent<IkeaPartItem>()
					.Set("m_item", part)
					.Set("m_trigger", placed.AddComponent<IkeaPartItemTrigger>())
					.Set("m_canDisassemble", name != "PartTop")
					.Set("m_assemblePosition", placed.transform)
					.Set("m_disassemblePosition", Child(holder, name + "Away", away).transform)
					.Set("m_maxDisassembleAngle", 30f)
					.Set("m_progressions", new List<ModuleClass>()));
			}
			return module.AddComponent<Ikea>()
				.Set("m_cameraView", 5f)
				.Set("m_rotationSensitivity", 0.2f)
				.Set("m_assembleGroup", Child(module, "Assembled", Vector3.zero))
				.Set("m_disassembleGroup", Inactive(module, "Disassembled"))
				.Set("m_assembleTime", 0.3f)
				.Set("m_disassembleTime", 1f)
				.Set("m_shakeAngle", 15)
				.Set("m_shakeForce", 5f)
				.Set("m_disassembleSpinCount", 2)
				.Set("m_disassembleCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)))
				.Set("m_items", items);
		}
	}
}
