/*
 * Level selection screen: SetScreen hands the level configs, player progress and start callback to
 * the selection manager, and enabling shows that manager and every listed element.
 */
using System;
using UnityEngine;

public class LevelSelectionScreen : DefaultScreen
{
  [SerializeField]
  private LevelSelectionManager levelSelectionManager;

  public void SetScreen(Level[] bombsConfig, int playerOverallProgress, Action<int> StartLevel)
  {
    levelSelectionManager.ConfigLevels(bombsConfig, playerOverallProgress, StartLevel);
  }

  public override void EnableScreen()
  {
    levelSelectionManager.gameObject.SetActive(true);

    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Hides only the listed elements and leaves the selection manager active.
  /// </summary>
  public void DisableScreen()
  {
    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(false);
    }
  }
}
