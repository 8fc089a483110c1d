using Controllers;
using UnityEngine;
using Zenject;

public class AlbumScreen : MonoBehaviour
{
	/// <summary>
	/// Both fields are set from outside, one through the inspector and one through Zenject
	/// injection.
	/// </summary>
	[SerializeField] private LobbyScreen _lobbyScreen;
	[Inject] private ModulesController _modulesController;
	
	private void OnEnable()
	{
		
	}

	private void OnDisable()
	{
		
	}

	private void OnSkinButtonClick()
	{
		
	}
}
