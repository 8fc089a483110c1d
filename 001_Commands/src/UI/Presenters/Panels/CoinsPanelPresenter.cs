using System.Collections;
using Model.User;
using UI.Framework.Core;
using UI.Views.Panels;
using UniRx;
using UnityEngine;

namespace UI.Presenters.Panels
{
    /// <summary>
    /// Presenter for the animated coin counter, bound to the User model.
    /// </summary>
    public class CoinsPanelPresenter : AbstractPresenter
    {
        private readonly User _user;
        private CoinsPanelView _view;
        private readonly CompositeDisposable _disposables;

        private Coroutine m_AnimateCounterCoroutine;

        public override void Init(AbstractView view)
        {
        }

        /// <summary>
        /// Moves the shown count from the old value to the new one after the delay, over the
        /// duration.
        /// </summary>
        private IEnumerator AnimateCounterCoroutine(double oldValue, double newValue, float delay, float duration)
        {
            return null;
        }

        /// <summary>
        /// Blends two doubles, where t is the 0 to 1 fraction, for example a 10, b 20 and t 0.5
        /// give 15.
        /// </summary>
        public static double Lerp(double a, double b, float t)
        {
            return default;
        }

        public override void Destroy()
        {
        }
    }
}
