/*
 * Shows the user's key count as a row of key slots and briefly opens the keys bar when the count
 * rises. The subscription made in Start drives the slots; each rise restarts a two-second timer
 * that hides the bar again, and disabling the view stops the timer and hides the bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Model.Item;
using Model.User;
using TMPro;
using Commands.custom;
using Model;
using ModelItemCurrency = Model.Item.Currency;
using UI.Views.Panels;
using UnityEngine;
using UniRx;
using Zenject;
using Commands;

namespace UI.Views.Panels
{
    public partial class KeysPanelView : MonoBehaviour
    {
        [Inject] private User m_user;

        [SerializeField] private Animator m_keysBarAnim;
        [SerializeField] private List<LootboxKeyItem> m_keyItems;

        private Coroutine m_HideKeysBarCoroutine;
        private Coroutine m_HideCoinsBarCoroutine;
        private IDisposable m_keysSubscription;
        /// <summary>
        /// -1 marks that no count has arrived yet, so the first value only fills the slots and
        /// never opens the bar.
        /// </summary>
        private double m_keysCount = -1;

        /// <summary>
        /// Follows the user's keys: each key that comes fills the bar's slots and shows the bar.
        /// </summary>
        private void Start()
        {
            m_keysSubscription = m_user.GetItem<ModelItemCurrency.KeysCurrency>().ReactiveValue.Subscribe(OnKeysChanged);
        }

        private void OnDestroy()
        {
            m_keysSubscription?.Dispose();
        }

        private void OnKeysChanged(double count)
        {
            // Example: going from 1 key to 3, slots 0, 1 and 2 turn on and the bar opens; a drop
            // to 2 only turns slot 2 off.
            var isNewKey = m_keysCount >= 0 && count > m_keysCount;
            m_keysCount = count;
            for (var i = 0; i < m_keyItems.Count; i++)
            {
                m_keyItems[i].SetActive(i < count);
            }
            if (isNewKey)
            {
                ShowKeysBar();
            }
        }

        private string GetOpenTrigger() => "Open";

        private string GetHideTrigger() => "Hide";

        public void ShowKeysBar()
        {
            SetAnimTrigger(GetOpenTrigger());
            if (m_HideKeysBarCoroutine != null)
            {
                StopCoroutine(m_HideKeysBarCoroutine);
            }
            m_HideKeysBarCoroutine = StartCoroutine(HideKeysBarCoroutine());
        }

        private void OnDisable()
        {
            if (m_HideKeysBarCoroutine != null)
            {
                StopCoroutine(m_HideKeysBarCoroutine);
            }
            SetAnimTrigger(GetHideTrigger());
        }

        private IEnumerator HideKeysBarCoroutine()
        {
            yield return new WaitForSeconds(2f);
            SetAnimTrigger(GetHideTrigger());
        }

        private void SetAnimTrigger(string triggerName)
        {
            // Triggers are skipped while the bar is inactive, or when the animator's current state
            // on layer 0 already has the trigger's name, so a bar already in that state isn't
            // triggered again.
            if (!m_keysBarAnim.gameObject.activeInHierarchy)
                return;
            
            if (m_keysBarAnim.GetCurrentAnimatorStateInfo(0).IsName(triggerName))
                return;
            m_keysBarAnim.SetTrigger(triggerName);
        }
    }
}
