using UnityEngine;

public class PointsAnimationManager : MonoBehaviour
{
    /// <summary>
    /// Serialized delay in seconds; NextLevel does not read it.
    /// </summary>
    [SerializeField] float timeBeforeNextLevel = 1.5f;

    public void NextLevel()
    {
        GameManagerNextLevel();
    }

    void GameManagerNextLevel()
    {
        FindObjectOfType<GameManager>().NextLevel();
    }
}
