using UnityEngine;

/// <summary>
/// The parking-jam scene's hint and its end: once every started screw is out, its cars leave as their
/// type says.
/// </summary>
public class ParkingJamUiController : MonoBehaviour
{
    public static ParkingJamUiController Instance { get; private set; }

    [SerializeField] private GameObject m_hint;
    [SerializeField] private ParkingJamItem[] m_items;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>The hint shows at the dragged screw's place.</summary>
    public void ShowHint(Vector3 localPosition)
    {
        m_hint.SetActive(true);
        m_hint.transform.localPosition = localPosition;
    }

    /// <summary>
    /// With no screw left in, a car that can move drives out, a block hides and any other car rises
    /// away.
    /// </summary>
    public void CheckComplete()
    {
        m_hint.SetActive(false);
        var scene = ParkingJamSceneController.Instance;
        if (scene.ScrewDrivers.Count < scene.Horde)
            return;

        foreach (ParkingJamItem item in m_items)
        {
            if (item.Config.Type.CanMove())
                item.FailMoving();
            else if (item.Config.Type == ParkingJamItemType.Block)
                item.ForceRemove();
            else
                item.ApplyRemove();
        }
    }
}
