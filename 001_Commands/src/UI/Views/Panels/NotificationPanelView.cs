/*
 * Shows a timed text notification, writing the same message to both the main and outline texts.
 * Initialize shows the message carried by NotificationPanelProperties. ShowNotification activates
 * the panel and restarts a countdown coroutine. When the countdown ends, HideNotification restores
 * the text captured in Awake and deactivates the panel.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UI.Framework.Core.Panels;
using UI.Framework.Core.Properties;
using UI.Presenters.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace UI.Views.Panels
{
    public class NotificationPanelView : PanelView
    {
        [SerializeField] private TMP_Text m_text;
        [SerializeField] private TMP_Text m_outline_text;
        [SerializeField] private Animator m_animator;
        [SerializeField] private float m_time;
        
        private float m_currentTime;
        private string m_defaultText;

        private Coroutine m_notificationCoroutine;

        public override string ViewId => PanelIds.NotificationPanel;

        [Inject]
        private void Construct(NotificationPanelPresenter presenter)
        {
            // Zenject calls this injection method to hand the view its presenter.
            Presenter = presenter;
        }

        private void Awake()
        {
            m_defaultText = m_text.text;
        }

        /// <summary>
        /// Shows the message the panel is opened or updated with.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (Properties is NotificationPanelProperties properties)
                ShowNotification(properties.Message);
        }

        public void OnDisable()
        {
            // Deactivating the object stops its coroutines, so the handle is cleared rather than
            // left stale.
            m_notificationCoroutine = null;
        }

        public void HideNotification()
        {
            if (m_notificationCoroutine != null)
                StopCoroutine(m_notificationCoroutine);
            m_text.text = m_outline_text.text = m_defaultText;
            gameObject.SetActive(false);
        }

        public void ShowNotification(string text, float? showTime = null)
        {
            m_text.text = m_outline_text.text = text;
            gameObject.SetActive(true);
            if (m_notificationCoroutine != null)
                StopCoroutine(m_notificationCoroutine);
            // A null showTime falls back to the serialized m_time. For example,
            // ShowNotification(text, 2f) hides the panel after about two seconds.
            m_notificationCoroutine = StartCoroutine(ShowNotificationCoroutine(showTime ?? m_time));
        }

        private IEnumerator ShowNotificationCoroutine(float showTime)
        {
            for (m_currentTime = showTime; m_currentTime > 0f; m_currentTime -= Time.deltaTime)
                yield return null;

            // The handle is cleared before hiding so that HideNotification does not try to stop
            // the coroutine that is calling it.
            m_notificationCoroutine = null;
            HideNotification();
        }
    }
}
