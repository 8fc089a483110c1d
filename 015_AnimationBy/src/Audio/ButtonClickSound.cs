/*
 * Plays a named sound through the injected AudioManager whenever the Button on the same object is
 * clicked. The listener is attached in Awake and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Audio
{
    [RequireComponent(typeof(Button))]
    public class ButtonClickSound : MonoBehaviour
    {
        [Inject]
        private AudioManager m_audioManager;

        [SerializeField]
        private string sound;

        private Button _button;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnBtnClick);
        }

        private void OnBtnClick()
        {
            // If injection has not filled the manager, the click is ignored instead of throwing.
            if (m_audioManager == null)
            {
                return;
            }

            m_audioManager.TryPlaySound(sound);
        }

        private void OnDestroy()
        {
            if (_button != null)
            {
                _button.onClick.RemoveListener(OnBtnClick);
            }
        }
    }
}
