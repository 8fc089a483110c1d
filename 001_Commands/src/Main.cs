using UnityEngine;
using Zenject;

public class Main : MonoBehaviour
{
	[Inject]
	private void Initialize(ModulesController controller)
	{
	}

	private void OnGUI()
	{
	}

	private ModulesController m_controller;
}
