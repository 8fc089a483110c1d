using UnityEngine;
using UnityEngine.UI;

public class MarketingDevUI : MonoBehaviour
{
    [SerializeField]
    protected RectTransform m_BlockDevUIRectTransform;

    private const string STRING_CLOSE = "close";
    private const string STRING_RELOAD = "reload";
    private const string STRING_MARKETING_DEVUI = "Marketing DevUI";
    private bool m_isDevUIShow;
    private string m_Level;
    private string m_SoftMoneyString;
    private Vector2 m_playersScrollPosition = Vector2.zero;

    private const string STRING_CURRENT_LEVEL = "Current Level [{0}]";
    private const string STRING_LEVEL = "Level ({0})";
    private const string STRING_DEFAULT = "default";
    private const string STRING_SOFT_MONEY = "Soft money";
    private const string STRING_UI_ACTIVE = "UI active ({0})";
    private const string STRING_IS_ACTIVE = "is active";
    private const string STRING_CHROMEKEY_ACTIVE = "Chromekey active ({0})";
    private const string STRING_SKIPAD_ACTIVE = "Spik AD active ({0})";

    private float m_ScreenWidthCoeff;
    private float m_ScreenHeightCoeff;
    private IMarketingGameController m_GameController;

    private bool IsAutoSwithcing { get; set; }

    private void Awake()
    {
#if UNITY_EDITOR
        float multiplierW = (float)Screen.width / UnityEditor.Handles.GetMainGameViewSize().x;
        float multiplierH = (float)Screen.height / UnityEditor.Handles.GetMainGameViewSize().y;

        m_BlockDevUIRectTransform.sizeDelta = new Vector2(m_BlockDevUIRectTransform.rect.width * multiplierW, m_BlockDevUIRectTransform.rect.height * multiplierH);
#endif

        m_Level = PlayerPrefs.GetInt(PlayerPrefsKeys.ReachedLevelRaldetraKey, GameUtils.DEFAULT_LEVEL).ToString();
        m_SoftMoneyString = PlayerPrefs.GetInt(Constants.KEY_SAVE_MONEY,
            GameUtils.DEFAULT_SOFT_MONEY.Value).ToString();
    }

    public void RegisterMarketingGameController(IMarketingGameController marketingGameController)
    {
        m_GameController = marketingGameController;
    }
}
