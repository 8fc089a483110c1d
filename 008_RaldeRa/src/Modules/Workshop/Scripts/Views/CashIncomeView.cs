using System.Collections;
using TMPro;
using UnityEngine;

namespace Modules.Workshop.Scripts.Views
{
    /// <summary>
    /// Popup that shows a cash income value as world-space TextMeshPro text and plays its animation
    /// for a set number of seconds.
    /// </summary>
    public class CashIncomeView : MonoBehaviour
    {
        public bool IsActive { get; }
        [Header("Settings")] [SerializeField]
        private Vector3 _textRotation;
        [Header("Settings")] [SerializeField]
        private float _secondsToShow;
        private string _incomeText;
        private TextMeshPro _text;
        /// <summary>
        /// Hashed once and shared by all instances, so the trigger name is not re-hashed on every
        /// show.
        /// </summary>
        private static readonly int Play = Animator.StringToHash("Play");
        private Animator _textAnimator;
        /// <summary>
        /// Kept so a running show coroutine can be found and stopped before another starts or when
        /// the view is disabled.
        /// </summary>
        private Coroutine _coroutine;
        private void OnEnable() { }
        private void OnDisable() { }
        public void Init() { }
        public void SetIncomeView(int income) { }
        public void SetViewEnabled(bool isEnable) { }

        private void InitText() { }

        private IEnumerator PlayShowAnimation()
        {
            yield break;
        }
    }
}
