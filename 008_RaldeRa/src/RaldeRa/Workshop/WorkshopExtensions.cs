using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using Model.Item.Currency;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RaldeRa.Workshop
{
    /// <summary>
    /// Helpers the workshop's scripts call on objects, subscriptions, coins and numbers.
    /// </summary>
    public static class WorkshopExtensions
    {
        /// <summary>
        /// Runs the action on the object unless it is null or a destroyed Unity object; returns the object.
        /// </summary>
        public static T _<T>(this T target, Action<T> action)
        {
            if (!IsNull(target))
                action(target);
            return target;
        }

        /// <summary>
        /// The selector's result for the object, or the default when the object is null.
        /// </summary>
        public static TResult _<T, TResult>(this T target, Func<T, TResult> selector) => IsNull(target) ? default : selector(target);

        private static bool IsNull<T>(T target) => target is Object unityObject ? unityObject == null : target == null;

        /// <summary>
        /// The subscription ends when the owner is destroyed.
        /// </summary>
        public static T DisposeWith<T>(this T disposable, Component owner) where T : IDisposable
        {
            var holder = owner.GetComponent<DisposeOnDestroy>() ?? owner.gameObject.AddComponent<DisposeOnDestroy>();
            holder.Disposables.Add(disposable);
            return disposable;
        }

        private static readonly ConditionalWeakTable<object, IDisposable> s_detachedSubscriptions = new ConditionalWeakTable<object, IDisposable>();

        /// <summary>
        /// Subscribes anew, dropping the subscription made by the last call for the same source.
        /// </summary>
        public static IDisposable DetSub<T>(this IObservable<T> source, Action<T> onNext)
        {
            if (s_detachedSubscriptions.TryGetValue(source, out var previous))
            {
                previous.Dispose();
                s_detachedSubscriptions.Remove(source);
            }
            var subscription = source.Subscribe(onNext);
            s_detachedSubscriptions.Add(source, subscription);
            return subscription;
        }

        public static Coroutine StartAsCoroutine(this IEnumerator routine, MonoBehaviour owner) => owner.StartCoroutine(routine);

        public static void Destroy(this GameObject gameObject) => Object.Destroy(gameObject);

        /// <summary>
        /// Takes the amount only when the coins cover it.
        /// </summary>
        public static bool TrySpendCash(this CoinsCurrency coins, double amount)
        {
            if (coins.Value < amount)
                return false;
            coins.Value -= amount;
            return true;
        }

        public static bool IsIn<T>(this T value, params T[] values) => values.Contains(value);

        /// <summary>
        /// The number with two decimals and a K, M or B suffix from a thousand on: 1530 gives "1.53K", 0.3 gives "0.3".
        /// </summary>
        public static string ToStringMetric(this double value) => Metric(value, "0.00");

        /// <summary>
        /// As ToStringMetric with at most one decimal: 1530 gives "1.5K".
        /// </summary>
        public static string ToStringShortMetric(this double value) => Metric(value, "0.#");

        private static string Metric(double value, string format)
        {
            var suffixes = new[] { "", "K", "M", "B", "T" };
            var index = 0;
            while (Math.Abs(value) >= 1000 && index < suffixes.Length - 1)
            {
                value /= 1000;
                index++;
            }
            return value.ToString(index == 0 ? "0.##" : format, System.Globalization.CultureInfo.InvariantCulture) + suffixes[index];
        }

        private class DisposeOnDestroy : MonoBehaviour
        {
            public readonly CompositeDisposable Disposables = new CompositeDisposable();

            private void OnDestroy() => Disposables.Dispose();
        }
    }
}
