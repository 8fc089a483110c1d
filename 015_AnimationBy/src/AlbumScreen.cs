using UnityEngine;
using Zenject;

public class AlbumScreen : MonoBehaviour
{
	/// <summary>
	/// The name the album's module registers with the modules controller.
	/// </summary>
	private const string AlbumModuleName = "Album";

	/// <summary>
	/// Both fields are set from outside, one through the inspector and one through Zenject
	/// injection.
	/// </summary>
	[SerializeField] private LobbyScreen _lobbyScreen;
	[Inject] private ModulesController _modulesController;
	
	private void OnEnable()
	{
		_lobbyScreen.OnSkinsButtonClick += OnSkinButtonClick;
	}

	private void OnDisable()
	{
		_lobbyScreen.OnSkinsButtonClick -= OnSkinButtonClick;
	}

	private void OnSkinButtonClick()
	{
		SkinsPanelView.IsSkinsPanelOpened = true;
		_modulesController.ShowModule(AlbumModuleName);
	}
}
