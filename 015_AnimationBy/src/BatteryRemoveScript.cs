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

	protected override void Awake()
	{
	}

	private void GetBaterriesToRemove()
	{
	}

	private void CreateInteractionArray()
	{
	}

	protected override void Interact(GameObject interactObject)
	{
	}

	private void RemoveBattery()
	{
	}

	public override void ResetModule()
	{
	}
}
