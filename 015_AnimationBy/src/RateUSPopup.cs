using UnityEngine;

/// <summary>
/// The result's rate-us popup: it opens the rate-us dialog for the store link and closes when the dialog does.
/// </summary>
public class RateUSPopup : Popup
{
    [SerializeField] private string m_appLink;

    private void OnEnable()
    {
        RateUsManager.ShowRateUsPopup(m_appLink, Close);
    }
}
