using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's client: its dynamic config, the Snap Kit plugin's instance and the character's equipped
/// items, which it keeps on the device.
/// </summary>
public class Client : MonoBehaviour
{
	private const string SNAP_KIT_PLUGIN_CLASS = "SnapKitPlugin";
	private const string EQUIPPED_ITEMS_KEY = "character_equipped_items";

	private static Client s_instance;

	[SerializeField]
	private DynamicConfig m_dynamicConfig = new DynamicConfig();

	private AndroidJavaObject m_snapchatSdkInstance;
	private CharacterEquippedItems m_characterEquippedItems;

	/// <summary>The client in the scene.</summary>
	public static Client Instance => s_instance != null ? s_instance : s_instance = FindObjectOfType<Client>();

	public DynamicConfig DynamicConfig => m_dynamicConfig;

	public AndroidJavaObject SnapchatSdkInstance => m_snapchatSdkInstance ??= new AndroidJavaObject(SNAP_KIT_PLUGIN_CLASS);

	/// <summary>The items saved on the device, none the first time.</summary>
	public CharacterEquippedItems CharacterEquippedItems => m_characterEquippedItems ??=
		JsonConvert.DeserializeObject<CharacterEquippedItems>(PlayerPrefs.GetString(EQUIPPED_ITEMS_KEY, "{}"));

	public void SaveRaccoonEquippedItemsLocal()
	{
		PlayerPrefs.SetString(EQUIPPED_ITEMS_KEY, JsonConvert.SerializeObject(CharacterEquippedItems));
		PlayerPrefs.Save();
	}

	public void UpdateAndSaveLocalData()
	{
		SaveRaccoonEquippedItemsLocal();
	}
}
