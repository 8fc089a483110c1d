/*
 * Shows an integer profit as text and picks the icon for it from a serialized list of thresholds.
 * SetProfitText stores the value, writes it and reselects the icon. Awake does the same once with
 * the starting value of 0.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Workshop.Scripts.Views
{
    public class CashProfitView: MonoBehaviour
    {
        [Header("Settings")] [SerializeField]
        private TextMeshProUGUI _profitText;
        [SerializeField] private Image _icon;
        
        [Header("Profit data")] [SerializeField]
        private List<ProfitViewData> _profitViewData;
        private int _currentValue;
        public int CurrentValue => _currentValue;

        private void Awake()
        {
            SetProfitText(_currentValue);
        }

        public void SetProfitText(int profit)
        {
            _currentValue = profit;
            _profitText.text = profit.ToString();
            SetIcon();
        }

        /// <summary>
        /// The icon of the highest threshold the profit reaches; none below the lowest.
        /// </summary>
        private void SetIcon()
        {
            // With thresholds of 0, 100 and 500 and a profit of 250, only 0 and 100 pass the
            // filter, so after sorting the last entry, 100, supplies the sprite.
            _icon.sprite = _profitViewData.Where(data => data.minProfit <= _currentValue)
                .OrderBy(data => data.minProfit).LastOrDefault()?.sprite;
        }

    }
}
