using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SnapchatRoomSharing : MonoBehaviour, Modules.Rooms.Scripts.UI.RoomsUi.IRoomAchievedProcessor
{
    [SerializeField]private GameObject[] m_objects;
    [SerializeField]private RawImage m_rawImage;
    [SerializeField]private AspectRatioFitter m_aspectRatioFitter;
    [SerializeField] private Camera m_cameraForRoom;
    [SerializeField] private Image m_selfie;
    
    [Inject] private TransparentScreenshoter m_screenshoter;
    [Inject] private SnapchatManager m_snapcaSnapchatManager;

    private void Start()
    {
    }

    /// <summary>
    /// Toggles every entry of m_objects together, so the array must not contain null entries.
    /// </summary>
    public void SetState(bool state)
    {
        foreach (var t in m_objects)
        {
            t.SetActive(state);
        }
    }

    [ContextMenu("MakeRawImage")]
    private void MakeRawImage()
    {
    }

    public void Share()
    {
        // Continue is passed to the manager as the callback for this share.
        m_snapcaSnapchatManager.Share("Wins Game Snapchat", MetricaEvents.Snapchat_SendAttachment,
            Continue);

    }

    public void Continue()
    {
        m_callback();
    }

    private System.Action m_callback;
    /// <summary>
    /// Returns false in every case and does not store the callback.
    /// </summary>
    public bool Show(System.Action callback)
    {
        return false;
    }
}
