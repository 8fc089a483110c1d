/*
 * Keeps the coins panel's counter in step with the user's coins currency. Init finds or creates
 * the coins item, shows its value, and subscribes to its reactive value. On each change the
 * presenter plays an increase effect when coins go up, then animates the shown count toward the
 * new value in a coroutine run on the view. Destroy ends the subscription.
 */
using System.Collections;
using Model.Item.Currency;
using Model.User;
using UI.Framework.Core;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using Zenject;

namespace UI.Presenters.Panels
{
    public class CoinsPanelPresenter : AbstractPresenter
    {
        [Inject] private readonly User _user;
        private CoinsPanelView _view;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private Coroutine m_AnimateCounterCoroutine;

        public override void Init(AbstractView view)
        {
            _view = (CoinsPanelView)view;
            var coins = _user.GetItem<CoinsCurrency>();
            // A user without coins gets a new CoinsCurrency added, so there is an item to watch.
            if (coins == null)
                _user.AddItem(coins = new CoinsCurrency());

            _view.CoinsCount = coins.Value;
            coins.ReactiveValue.Subscribe(value =>
            {
                if (value > _view.CoinsCount)
                    _view.ShowIncreaseFX();
                // Each new animation restarts from the count currently shown, so runs never
                // overlap. For example, a change arriving at 40 of a 0 to 100 run animates onward
                // from 40.
                if (m_AnimateCounterCoroutine != null)
                    _view.StopCoroutine(m_AnimateCounterCoroutine);
                m_AnimateCounterCoroutine = _view.StartCoroutine(
                    AnimateCounterCoroutine(_view.CoinsCount, value, 0f, _view.updateDuration));
            }).AddTo(_disposables);
        }

        private IEnumerator AnimateCounterCoroutine(double oldValue, double newValue, float delay, float duration)
        {
            yield return new WaitForSeconds(delay);

            for (var time = 0f; time < duration; time += Time.deltaTime)
            {
                _view.CoinsCount = Lerp(oldValue, newValue, time / duration);
                yield return null;
            }

            _view.CoinsCount = newValue;
            m_AnimateCounterCoroutine = null;
        }

        public static double Lerp(double a, double b, float t)
        {
            return a + (b - a) * t;
        }

        public override void Destroy()
        {
            _disposables.Dispose();
        }
    }
}
