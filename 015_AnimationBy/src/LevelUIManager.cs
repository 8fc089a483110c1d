using System;
using UnityEngine;

/// <summary>
/// The level's UI as the level manager drives it (its UIManager): the ready window, the in-game
/// UI and its timer on the game screen, and the menu's panels.
/// </summary>
public class LevelUIManager : MonoBehaviour
{
    public enum MenuStatus
    {
        Plain,
        Restart
    }

    public static LevelUIManager instance;

    /// <summary>How the menu shows after the level: plain, or offering a restart after a loss.</summary>
    public static MenuStatus menuStatus;

    public static event Action OnHudInitializedEvent;

    [SerializeField] private GameScreen m_gameScreen;
    [SerializeField] private GameObject m_readyWindow;

    public MenuScreen menu;
    public MenuContainerPanel menuTimerContainerPanelAnimation;
    public MenuContainerPanel menuWorkshopPanelContainerPanel;
    public MenuContainerPanel workshopSpecialistPanel;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public static void OnHudInitialized()
    {
        OnHudInitializedEvent?.Invoke();
    }

    /// <summary>The "tap to play" window, shown until the player taps.</summary>
    public void ShowReadyWindow()
    {
        m_readyWindow.SetActive(true);
    }

    public void CloseReadyWindowButtonsImmediately()
    {
        m_readyWindow.SetActive(false);
    }

    public void AddTimeInGame(float extraTime)
    {
        m_gameScreen.AddTime(extraTime);
    }

    public void ToggleInGameUI(bool show, Action onToggled)
    {
        m_gameScreen.mainGameWindow.SetActive(show);
        onToggled?.Invoke();
    }

    public void UpdateScreen(string screen, string info)
    {
        Debug.Log($"Update screen {screen} {info}");
    }

    public void UpdateWorkshop(int level, int overallProgress)
    {
        Debug.Log($"Workshop at level {level}, progress {overallProgress}");
    }

    /// <summary>The next level's window starts with no gift but its coins.</summary>
    public void ResetCurrentWindowsGifts()
    {
        GiftManager.CompleteLevelGiftType = GiftResource.GiftType.Coins;
    }
}
