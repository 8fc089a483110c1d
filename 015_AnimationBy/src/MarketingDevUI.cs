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

    private bool IsAutoSwitching { get; set; }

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

    /// <summary>
    /// The panel: its button opens it over the block; open, it shows the level and soft money read at
    /// start and, once a game controller is registered, selects the level, adds soft money, switches the
    /// UI, the chromakey and the ad skip, and reloads the game.
    /// </summary>
    private void OnGUI()
    {
        if (!m_isDevUIShow)
        {
            if (GUILayout.Button(STRING_MARKETING_DEVUI))
                SetDevUIShow(true);
            return;
        }

        m_playersScrollPosition = GUILayout.BeginScrollView(m_playersScrollPosition);
        if (m_GameController != null)
            GUILayout.Label(string.Format(STRING_CURRENT_LEVEL, m_GameController.MarketingGetCurrentLevel()));
        m_Level = GUILayout.TextField(m_Level);
        if (GUILayout.Button(string.Format(STRING_LEVEL, m_Level)) && m_GameController != null && int.TryParse(m_Level, out int level))
            m_GameController.MarketingSelectLevel(level);
        if (GUILayout.Button(STRING_DEFAULT))
            m_Level = GameUtils.DEFAULT_LEVEL.ToString();
        GUILayout.Label(STRING_SOFT_MONEY);
        m_SoftMoneyString = GUILayout.TextField(m_SoftMoneyString);
        if (GUILayout.Button(STRING_SOFT_MONEY) && m_GameController != null && double.TryParse(m_SoftMoneyString, out double softMoney))
            m_GameController.MarketingAddMoney(softMoney);
        if (m_GameController != null)
        {
            if (GUILayout.Button(string.Format(STRING_UI_ACTIVE, m_GameController.MarketingGetActiveUI())))
                m_GameController.MarketingSetActiveUI(!m_GameController.MarketingGetActiveUI());
            if (GUILayout.Button(string.Format(STRING_CHROMEKEY_ACTIVE, m_GameController.MarketingIsChromakey())))
                m_GameController.MarketingSetIsChromakey(!m_GameController.MarketingIsChromakey());
            if (GUILayout.Button(string.Format(STRING_SKIPAD_ACTIVE, m_GameController.MarketingIsSkipAD())))
                m_GameController.MarketingSetIsSkipAD(!m_GameController.MarketingIsSkipAD());
            if (GUILayout.Button(STRING_RELOAD))
                m_GameController.ReloadGame();
        }
        if (GUILayout.Button(STRING_CLOSE))
            SetDevUIShow(false);
        GUILayout.EndScrollView();
    }

    /// <summary>The block under the panel stops the touches to the game while the panel is open.</summary>
    private void SetDevUIShow(bool isShow)
    {
        m_isDevUIShow = isShow;
        m_BlockDevUIRectTransform.gameObject.SetActive(isShow);
    }
}
