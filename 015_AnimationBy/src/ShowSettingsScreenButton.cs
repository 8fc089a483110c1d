/*
 * Plays a click sound, scales the settings panel to match the safe area, then shows the panel.
 */
using UnityEngine;

public class ShowSettingsScreenButton : MonoBehaviour
{
  [SerializeField]
  protected SettingsPanel m_settingsPanel;

  [SerializeField]
  private GameObject m_safeArea;

  public void OnClickShowSettings()
  {
    FindObjectOfType<AudioManager>().TryPlaySound(SoundName.ButtonClick);
    m_settingsPanel.transform.localScale = m_safeArea.transform.localScale;
    m_settingsPanel.ShowPanel();
  }
}
