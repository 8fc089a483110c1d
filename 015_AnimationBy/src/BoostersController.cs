using UnityEngine;

/// <summary>
/// The level's boosters; tells whether a booster tutorial or the meta workspace holds the screen.
/// </summary>
public class BoostersController : MonoBehaviour
{
    public static BoostersController Instance { get; private set; }

    public bool IsTutorialActive { get; set; }

    public bool IsMetaSceneWorkspace { get; set; }

    private void Awake()
    {
        Instance = this;
    }
}
