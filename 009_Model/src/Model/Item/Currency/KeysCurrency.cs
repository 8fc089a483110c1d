/*
 * Keys currency; the int constructor sets the starting Value, and MaxValue is a separate settable
 * number.
 */
using ModelItemCurrency = Model.Item.Currency;
using UnityEngine;

namespace Model.Item.Currency
{
    public class KeysCurrency : AbstractCurrency
    {
        public KeysCurrency()
        {
        }

        public KeysCurrency(int value)
        {
            Value = value;
        }

        public int MaxValue { get; set; }
    }
}
