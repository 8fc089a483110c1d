using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The popup of tools acquired: their gift ids under a localized title.
/// </summary>
public class ToolAcquisitionPopup : Popup
{
    [SerializeField] private TMP_Text m_titleText;
    [SerializeField] private TMP_Text m_toolsText;

    public void SetDataModels(List<ToolDataModel> tools)
    {
        m_toolsText.text = string.Join(", ", tools.ConvertAll(tool => tool.GiftId));
    }

    public void SetTitle(string term, object parameters)
    {
        m_titleText.text = I2.Loc.LocalizationManager.GetTranslation(term);
    }
}
