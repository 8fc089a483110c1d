/*
 * Serializable pairing of a minimum profit threshold with a sprite.
 */
using System;
using UnityEngine;

namespace Modules.Workshop.Scripts.Views
{
    [Serializable]
    internal class ProfitViewData
    {
        public int minProfit;
        public Sprite sprite;
    }
}
