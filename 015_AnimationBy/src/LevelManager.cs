using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running level's state that the bomb reads: pause and completion, the rotation touch, the
/// win-multiplier challenge and the level's runner.
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Serializable]
    public class Challenge
    {
        public Sprite icon;
    }

    [SerializeField] private Runner m_currentEditor;
    [SerializeField] private Challenge m_winMultiplierChallenge = new Challenge();

    public static LevelManager Instance { get; private set; }

    public bool ActiveWinMultiplierChallenge { get; set; }
    public Challenge WinMultiplierChallenge => m_winMultiplierChallenge;
    public bool NeutralModulesCompleted { get; set; }
    public Runner CurrentEditor => m_currentEditor;

    /// <summary>The id of the touch that rotates the bomb, -1 when none.</summary>
    public int RotationTouchID { get; set; } = -1;

    public bool Paused { get; set; }

    /// <summary>The switches of the level, which register themselves on their start.</summary>
    public List<ModuleClass> interactableButtonsInLevel = new List<ModuleClass>();
    public bool Complete { get; set; }

    private void Awake()
    {
        Instance = this;
    }
}
