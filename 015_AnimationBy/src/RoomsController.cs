using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// The room around the bomb with its lockers. It shows the menu for the level to play and tells
/// when the player starts it.
/// </summary>
public class RoomsController : MonoBehaviour
{
    [SerializeField] private List<Locker> m_lockers = new List<Locker>();

    public static RoomsController Instance { get; private set; }

    public List<Locker> Lockers => m_lockers;

    [SerializeField] private Transform m_gameRoot;
    [SerializeField] private MenuScreen m_menu;
    [SerializeField] private CanvasGroup m_fade;

    [Inject] private Model.User.User m_user;
    [Inject] private ModulesController m_modules;

    /// <summary>Raised when the player starts the level from the menu.</summary>
    public event Action OnLevelStarted;

    /// <summary>Where the level's game lives.</summary>
    public Transform GameRoot => m_gameRoot;

    /// <summary>The room is done when all its lockers are open.</summary>
    public bool IsCompleted => m_lockers.Count > 0 && m_lockers.TrueForAll(l => !l.gameObject.activeSelf);

    /// <summary>The level the menu offers.</summary>
    public int Level { get; private set; }

    /// <summary>The menu shows the level; its play button starts it.</summary>
    public void StartLevel(int level)
    {
        Level = level;
        m_menu.DisableScreen();
        m_menu.SetScreen(m_user, () => OnLevelStarted?.Invoke(), () => m_modules.ShowModule(WorkshopView.ModuleName), 1, level);
    }

    /// <summary>The room shows, its fade going over the duration.</summary>
    public void FadeIn(float duration)
    {
        StartCoroutine(Fade(duration));
    }

    private IEnumerator Fade(float duration)
    {
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            m_fade.alpha = 1f - time / duration;
            yield return null;
        }
        m_fade.alpha = 0f;
    }

    private void Awake()
    {
        Instance = this;
    }
}
