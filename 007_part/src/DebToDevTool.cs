/*
 * Opens the ironSource test suite when this component starts.
 */
using UnityEngine;

public class DebToDevTool : MonoBehaviour
{
	void Start()
	{		
		IronSource.Agent.launchTestSuite ();
	}
}
