using System.Collections;
using System.Collections.Generic;
using Systems.UISystem.Factory;
using TMPro;
using UI.Framework.Core.Panels;
using UI.Presenters.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace UI.Views.Panels
{
    /// <summary>
    /// Timed notice panel that shows its message in two text components, a main one and an outline
    /// one, and drives an Animator.
    /// </summary>
    public class NotificationPanelView : PanelView
    {
        [SerializeField] private TMP_Text m_text;
        [SerializeField] private TMP_Text m_outline_text;
        [SerializeField] private Animator m_animator;
        [SerializeField] private float m_time;
        
        private float m_currentTime;
        private string m_defaultText;

        /// <summary>
        /// Handle of the running notice coroutine, kept so it can be referred to after it starts.
        /// </summary>
        private Coroutine m_notificationCoroutine;

        public override string ViewId => null;

        [Inject]
        private void Construct(NotificationPanelPresenter presenter)
        {
        }

        private void Awake()
        {
        }

        public override void Initialize()
        {
        }

        public void OnDisable()
        {
        }

        public void HideNotification()
        {
        }

        /// <summary>
        /// The show time is optional; a null argument means the caller gives no duration.
        /// </summary>
        public void ShowNotification(string text, float? showTime = null)
        {
        }

        private IEnumerator ShowNotificationCoroutine(float showTime)
        {
            return null;
        }
    }
}
