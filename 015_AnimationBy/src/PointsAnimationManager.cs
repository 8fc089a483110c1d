using UnityEngine;

public class PointsAnimationManager : MonoBehaviour
{
    /// <summary>
    /// Serialized delay in seconds before NextLevel moves the game on.
    /// </summary>
    [SerializeField] float timeBeforeNextLevel = 1.5f;

    public void NextLevel()
    {
        this.DelayedCall(timeBeforeNextLevel, GameManagerNextLevel);
    }

    void GameManagerNextLevel()
    {
        FindObjectOfType<GameManager>().NextLevel();
    }
}
