using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	/// <summary>
	/// The sharing: the client with its dynamic config (sharing allowed), the Snapchat manager, the room
	/// camera with its render target and the screenshoter, and the room sharing panel on the screens'
	/// canvas, hidden until shown, with its share button; the marketing dev panel with the block under it,
	/// hidden until the panel opens.
	/// </summary>
	public static partial class StartScene
	{
		private static void Sharing(GameObject canvas)
		{
			new GameObject("Client").AddComponent<Client>().DynamicConfig.SnapchatAllowed = true;
			new GameObject("SnapchatManager").AddComponent<SnapchatManager>();

			var camera = new GameObject("RoomShareCamera").AddComponent<Camera>();
			camera.targetTexture = new RenderTexture { width = Screen.width, height = Screen.height };
			camera.gameObject.AddComponent<TransparentScreenshoter>().Set("m_scale", 1);

			var panel = Ui<RectTransform>(canvas, "SnapchatRoomSharing").gameObject;
			var root = Ui<RectTransform>(panel, "Root").gameObject;
			var picture = Ui<RawImage>(root, "Picture");
			var sharing = panel.AddComponent<SnapchatRoomSharing>()
				.Set("m_objects", new[] { root })
				.Set("m_rawImage", picture)
				.Set("m_aspectRatioFitter", picture.gameObject.AddComponent<AspectRatioFitter>())
				.Set("m_cameraForRoom", camera)
				.Set("m_selfie", Ui<Image>(root, "Selfie"));
			SoundButton(root, "ShareButton").onClick.AddListener(sharing.Share);

			var block = Ui<RectTransform>(canvas, "MarketingDevUIBlock");
			block.gameObject.SetActive(false);
			new GameObject("MarketingDevUI").AddComponent<MarketingDevUI>().Set("m_BlockDevUIRectTransform", block);
		}
	}
}
