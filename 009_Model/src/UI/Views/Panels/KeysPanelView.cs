using System.Collections;
using System.Collections.Generic;
using Model.Item;
using Model.User;
using TMPro;
using Commands.custom;
using Model;
using ModelItemCurrency = Model.Item.Currency;
using UI.Views.Panels;
using Commands.Global.Item.Lootbox.Free;
using ModelFree5.Items.Lootboxes;
using UI.Models;
using UI.Views.Dialogs;
using UI.Views.ItemLibrary.Lootboxes;
using UnityEngine;
using Utils;
using Zenject;
using MF.Gui.SSpot;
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

        /// <summary>
        /// Restarting the timer keeps the bar open for 2 s after the latest call.
        /// </summary>
        public void ShowKeysBar()
        {
            SetAnimTrigger(GetOpenTrigger());
            if (m_HideKeysBarCoroutine != null)
            {
                StopCoroutine(m_HideKeysBarCoroutine);
            }
            m_HideKeysBarCoroutine = StartCoroutine(HideKeysBarCoroutine());
        }

        /// <summary>
        /// Stops the pending hide and requests the hide state, which SetAnimTrigger skips once the
        /// animator is inactive.
        /// </summary>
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

        /// <summary>
        /// Does nothing while inactive, and skips the trigger when layer 0 already shows a state
        /// with that name, so trigger and state names must match.
        /// </summary>
        private void SetAnimTrigger(string triggerName)
        {
            if (!m_keysBarAnim.gameObject.activeInHierarchy)
                return;
            
            if (m_keysBarAnim.GetCurrentAnimatorStateInfo(0).IsName(triggerName))
                return;
            m_keysBarAnim.SetTrigger(triggerName);
        }
    }
}
