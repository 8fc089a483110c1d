using UnityEngine;

public class BatteryRemoveScript : ModuleClass
{
	[SerializeField]
	private GameObject batteries;

	private GameObject[] battery;

	private int batteriesToRemove;

	/// <summary>
	/// Reports the zero value of ModuleType.
	/// </summary>
	public override ModuleType ModuleType => default(ModuleType);

	/// <summary>The batteries still in place.</summary>
	public int BatteriesLeft => batteriesToRemove;

	protected override void Awake()
	{
		base.Awake();
		GetBatteriesToRemove();
		CreateInteractionArray();
	}

	/// <summary>The batteries are the children of the batteries object, all to be removed.</summary>
	private void GetBatteriesToRemove()
	{
		battery = new GameObject[batteries.transform.childCount];
		for (int i = 0; i < battery.Length; i++)
			battery[i] = batteries.transform.GetChild(i).gameObject;
		batteriesToRemove = battery.Length;
	}

	private void CreateInteractionArray()
	{
		SetInteractionArray(battery);
	}

	/// <summary>A tapped battery comes out.</summary>
	protected override void Interact(GameObject interactObject)
	{
		if (System.Array.IndexOf(battery, interactObject) < 0 || !interactObject.activeSelf)
			return;

		interactObject.SetActive(false);
		RemoveBattery();
	}

	/// <summary>The module completes when no battery is left.</summary>
	private void RemoveBattery()
	{
		batteriesToRemove--;
		PlayAudioUse();
		if (batteriesToRemove == 0)
			CompletedModule();
	}

	public override void ResetModule()
	{
		foreach (GameObject part in battery)
			part.SetActive(true);
		batteriesToRemove = battery.Length;
	}
}
