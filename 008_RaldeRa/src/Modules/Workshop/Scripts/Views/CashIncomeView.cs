/*
 * Shows a world-space "+income" text for a set time and fires the child Animator's Play trigger.
 * Each enable looks up the child Animator and TextMeshPro and hides the text, and each disable
 * stops any running show. SetIncomeView always stores the text, but it starts the coroutine only
 * while IsActive is set and the component is active and enabled.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Modules.Workshop.Scripts.Views
{
    public class CashIncomeView : MonoBehaviour
    {
        public bool IsActive { get; private set; } = true;
        [Header("Settings")] [SerializeField]
        private Vector3 _textRotation;
        [Header("Settings")] [SerializeField]
        private float _secondsToShow;
        private string _incomeText;
        private TextMeshPro _text;
        /// <summary>
        /// The hash is computed once and shared, so SetTrigger avoids hashing the string on every
        /// show.
        /// </summary>
        private static readonly int Play = Animator.StringToHash("Play");
        private Animator _textAnimator;
        private Coroutine _coroutine;
        private void OnEnable()
        {
            Init();
        }

        private void OnDisable()
        {
            StopShow();
        }

        /// <summary>
        /// The lookups include inactive children because the text object stays inactive between
        /// shows.
        /// </summary>
        public void Init()
        {
            _textAnimator = GetComponentInChildren<Animator>(true);
            InitText();
        }

        /// <summary>
        /// Shows the income as "+income" for the set seconds, restarting a show under way; nothing while the
        /// view is disabled.
        /// </summary>
        public void SetIncomeView(int income)
        {
            _incomeText = "+" + income;
            if (!IsActive || !isActiveAndEnabled)
                return;
            // Stopping first keeps the earlier coroutine from hiding the new text before its own
            // time is up.
            StopShow();
            _coroutine = StartCoroutine(PlayShowAnimation());
        }

        public void SetViewEnabled(bool isEnable)
        {
            IsActive = isEnable;
            if (!isEnable)
                StopShow();
        }

        private void InitText()
        {
            _text = GetComponentInChildren<TextMeshPro>(true);
            _text.transform.localEulerAngles = _textRotation;
            _text.gameObject.SetActive(false);
        }

        private void StopShow()
        {
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            _coroutine = null;
            if (_text != null)
                _text.gameObject.SetActive(false);
        }

        private IEnumerator PlayShowAnimation()
        {
            _text.text = _incomeText;
            _text.gameObject.SetActive(true);
            _textAnimator.SetTrigger(Play);
            yield return new WaitForSeconds(_secondsToShow);
            _text.gameObject.SetActive(false);
            // Clearing the handle lets a later StopShow skip stopping a coroutine that has already
            // finished.
            _coroutine = null;
        }
    }
}
