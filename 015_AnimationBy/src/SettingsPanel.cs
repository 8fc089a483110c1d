/*
 * Settings popup: Zenject injects the user, a save command and the audio manager, then Start wires
 * the sound and vibration toggles and shows their current states. Showing and hiding play the
 * panel's animator and set a static flag. Each toggle saves the user through the one command made
 * at injection.
 */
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

  /// <summary>
  /// Reads m_user, so injection must have run before Start.
  /// </summary>
  private void Start()
  {
    // Start adds these listeners once, so a click runs one handler however often the panel is shown.
    m_soundButton.OnToggleEvent += e => SoundButtonToggle(m_user.UserModel.SoundEnabled);
    m_vibrateButton.OnToggleEvent += e => VibrationButtonToggle(m_user.UserModel.VibrationEnabled);
    SetStartState();
  }

  public void SetStartState()
  {
    // The particle takes the safe area's scale, the same scale the settings button gives this
    // panel.
    m_particle.transform.localScale = m_safeArea.transform.localScale;
    m_soundButton.SetState(m_user.UserModel.SoundEnabled);
    m_vibrateButton.SetState(m_user.UserModel.VibrationEnabled);
  }

  /// <summary>Whether a settings panel is open, so the game takes no input meanwhile.</summary>
  public static bool IsPopupOpen { get; private set; }

  public void ShowPanel()
  {
    IsPopupOpen = true;
    // Needs an Animator on this same object.
    GetComponent<Animator>().Play("SettingsPanel_Show");
  }

  public void HidePanel()
  {
    IsPopupOpen = false;
    GetComponent<Animator>().Play("SettingsPanel_Hide");
  }

  private void SetParticleScale()
  {
    m_particle.transform.localScale = new Vector3(.75f, .75f, 0.75f);
  }

  /// <summary>
  /// The sound toggle flips the audio manager's sound switch, which is the user's sound setting.
  /// </summary>
  private void SoundButtonToggle(bool isEnabled)
  {
    // The flag flips from its own current value; isEnabled is not read here.
    _audioManager.IsCanPlay = !_audioManager.IsCanPlay;
    _audioManager.TryPlaySound(SoundName.ButtonClick);
    m_saveUser.Execute();
  }

  private void VibrationButtonToggle(bool isEnabled)
  {
    // Vibrates before the setting changes, so every click vibrates whichever way it turns.
    Vibration();
    // Stores the opposite of the model's current value, which the Start lambda passes in, so each
    // click flips it.
    m_user.UserModel.VibrationEnabled = !isEnabled;
    m_saveUser.Execute();
  }

  public void ShowPrivacyPolicy()
  {
    Application.OpenURL(Raldetra.Core.PrivacyPolicy.PrivacyPolicyUrl);
  }

  public void ShowTermsOfUse()
  {
    Application.OpenURL(Raldetra.Core.PrivacyPolicy.TermsOfUseUrl);
  }

  private void Vibration()
  {
    Haptic.Vibrate();
  }
}
