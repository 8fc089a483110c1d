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
    [Inject] private SnapchatManager m_snapchatManager;

    private void Start()
    {
        SetState(false);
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
        // The room camera's picture is saved for the share and shown in the raw image.
        m_screenshoter.MakeScreenshot(SnapchatManager.STICKER_FILE_NAME);
        m_rawImage.texture = m_cameraForRoom.targetTexture;
        m_aspectRatioFitter.aspectRatio = (float)m_rawImage.texture.width / m_rawImage.texture.height;
    }

    public void Share()
    {
        // Continue is passed to the manager as the callback for this share.
        m_snapchatManager.Share("Wins Game Snapchat", AppMetricaEvents.SNAPCHAT_SEND_ATTACHMENT,
            Continue);

    }

    public void Continue()
    {
        m_callback();
    }

    private System.Action m_callback;
    /// <summary>
    /// Shows the room's picture with the user's avatar, to share, when sharing is allowed, and keeps the
    /// callback that goes on after the share; returns whether it shows.
    /// </summary>
    public bool Show(System.Action callback)
    {
        if (SnapchatManager.IsEnabled)
        {
            m_callback = callback;
            MakeRawImage();
            m_selfie.sprite = m_snapchatManager.Selfie;
            SetState(true);
            return true;
        }
        return false;
    }
}
