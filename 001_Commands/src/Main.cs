using UnityEngine;
using Zenject;

public class Main : MonoBehaviour
{
	[Inject]
	private void Initialize(ModulesController controller)
	{
		m_controller = controller;
	}

	/// <summary>
	/// Starts the game: the meta module loads first, then LoadingController loads the others.
	/// </summary>
	private void Start()
	{
		LoadingController.Instance.LoadModule("Meta");
	}

	private void OnGUI()
	{
	}

	private ModulesController m_controller;
}
