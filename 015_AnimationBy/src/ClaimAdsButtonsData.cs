using System;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The parts of the victory panel's claim-by-ad button: the coins it gives and the multiplier it shows.
/// </summary>
public class ClaimAdsButtonsData
{
    [Serializable]
    public class ButtonData
    {
        public TMP_Text MoneyText;
    }

    [Serializable]
    public class MultipleData
    {
        public TMP_Text MultipleText;
        public Image MultipleIcon;
    }
}
