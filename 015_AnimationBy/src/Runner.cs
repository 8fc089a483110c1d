using UnityEngine;

/// <summary>
/// Runs the level's bomb.
/// </summary>
public class Runner : MonoBehaviour
{
    [SerializeField] private Bomb m_bomb;

    public Bomb GetBomb() => m_bomb;
}
