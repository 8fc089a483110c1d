using Commands.custom;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using Zenject;

public class SettingsPanel : MonoBehaviour
{
  private const float STANDART_HEIGHT = 1920f;

  [SerializeField]
  private GameObject m_safeArea;

  [SerializeField]
  private GameObject m_particle;

  [Header("Buttons")]
  [SerializeField]
  private ToggleButton m_soundButton;
  [SerializeField]
  private ToggleButton m_vibrateButton;

  private Model.User.User m_user;
  private SaveUserCommand m_saveUser;

  private AudioManager _audioManager;

  [Inject]
  private void Initialize(Model.User.User user, SaveUserCommand.Factory saveUserCommandFactory, AudioManager audioManager)
  {
    _audioManager = audioManager;
    m_user = user;
    m_saveUser = saveUserCommandFactory.Create();
  }

  private void Start()
  {
    // Start adds these listeners, and ShowPanel clears and adds them again, so a click runs only
    // one handler after the panel has been shown.
    m_soundButton.PointerClick.AddListener(e => SoundButtonToggle(m_user.settings.isSoundOn));
    m_vibrateButton.PointerClick.AddListener(e => VibrationButtonToggle(m_user.settings.isVibrationOn));
    SetStartState();
  }

  public void SetStartState()
  {
    // The particle scale is copied from the safe area so the particles match the panel scale set
    // by ShowSettingsScreenButton.
    m_particle.transform.localScale = m_safeArea.transform.localScale;
    m_soundButton.isOn = m_user.settings.isSoundOn;
    m_vibrateButton.isOn = m_user.settings.isVibrationOn;
  }

  public void ShowPanel()
  {
    m_soundButton.PointerClick.RemoveAllListeners();
    m_vibrateButton.PointerClick.RemoveAllListeners();

    m_soundButton.PointerClick.AddListener(e => SoundButtonToggle(m_user.settings.isSoundOn));
    m_vibrateButton.PointerClick.AddListener(e => VibrationButtonToggle(m_user.settings.isVibrationOn));

    GetComponent<Animator>().Play("SettingsPanel_Show");
  }

  public void HidePanel()
  {
    GetComponent<Animator>().Play("SettingsPanel_Hide");
  }

  private void SetParticleScale()
  {
    m_particle.transform.localScale = new Vector3(.75f, .75f, 0.75f);
  }

  /// <summary>
  /// The sound toggle flips the audio manager master volume, not m_user.settings.isSoundOn, so the
  /// saved flag and the audio state can differ.
  /// </summary>
  private void SoundButtonToggle(bool isEnabled)
  {
    _audioManager.EnabledMasterVolume = !_audioManager.EnabledMasterVolume;
    _audioManager.PlaySound(SoundName.ButtonClick);
    m_saveUser.Execute(m_user);
  }

  private void VibrationButtonToggle(bool isEnabled)
  {
    Vibration();
    // The new state is the negation of the value captured when the button was clicked.
    m_user.settings.isVibrationOn = !isEnabled;
    m_saveUser.Execute(m_user);
  }

  public void ShowPrivacyPolicy()
  {
  }

  public void ShowTermsOfUse()
  {
  }

  private void Vibration()
  {
  }
}
