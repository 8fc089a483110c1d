/*
 * Gates a rotation module's interactions on a zoom state, which starts as ZoomedOut because that
 * is the enum's first member. A press of the zoom button flips the settled state and passes on to
 * the base class. Other objects pass only when the zoom is settled and either the no-button mode
 * is on or the view is zoomed in. The base class reports zoom progress through the start and end
 * hooks, which move the state through its two "Process" values.
 */
using UnityEngine;
using Zenject;

public class GameModeModule : RotationModule
{
    [SerializeField] private GameObject m_zoomButton;
    [SerializeField] private bool m_workWithoutButtonOnStart;
    
    private ZoomState m_curZoomState;
    
    
    public override bool ZoomInOnStart => m_workWithoutButtonOnStart;
    public override bool ZoomSupported => !m_workWithoutButtonOnStart;
    public override bool NeedZoomIn => m_curZoomState == ZoomState.ZoomedOut;
    public ZoomState CurZoomState
    {
        get => m_curZoomState;
        private set => m_curZoomState = value;
    }
    
    protected override void Interact(GameObject interactObject)
    {
        if (IsZoomButton(interactObject))
        {
            // A press during a running zoom is dropped, so a second press cannot flip the state
            // mid-animation.
            if (m_curZoomState == ZoomState.ZoomInProcess || m_curZoomState == ZoomState.ZoomOutProcess)
                return;

            m_curZoomState = m_curZoomState == ZoomState.ZoomedIn ? ZoomState.ZoomedOut : ZoomState.ZoomedIn;
            base.Interact(interactObject);
            return;
        }

        if (IsZoomCanBeInteracted() == false)
            return;

        if (m_workWithoutButtonOnStart)
        {
            base.Interact(interactObject);
            return;
        }
        
        if(m_curZoomState != ZoomState.ZoomedIn)
            return;
        base.Interact(interactObject);
    }

    protected override void SetInteractionArray(GameObject[] newArray)
    {
        // Copies newArray and appends the zoom button; with
        // m_workWithoutButtonOnStart, newArray is used as-is and holds no button.
        var array = new GameObject[newArray.Length + 1];
        newArray.CopyTo(array, 0);
        array[array.Length - 1] = m_zoomButton;
        if (m_workWithoutButtonOnStart)
            array = newArray;
        base.SetInteractionArray(array);
    }

    protected override void CompletedModule()
    {
        // Forces the zoom to the state wanted after completion, going through the zoom-button path
        // of Interact.
        if (m_curZoomState != (NeedZoomInAfterCompleting ? ZoomState.ZoomedIn : ZoomState.ZoomedOut))
        {
            m_curZoomState = NeedZoomInAfterCompleting ? ZoomState.ZoomedIn : ZoomState.ZoomedOut; 
            Interact(m_zoomButton);
        }
        
        base.CompletedModule();
    }

    protected bool IsZoomButton(GameObject interactObject)
    {   
        return interactObject == m_zoomButton;
    }
    protected bool IsZoomCanBeInteracted()
    {
        return m_curZoomState == ZoomState.ZoomedIn || m_curZoomState == ZoomState.ZoomedOut;
    }

    protected override void OnStartRotateAndZoomProcess()
    {
        // ZoomedIn or ZoomInProcess becomes ZoomOutProcess; ZoomedOut or ZoomOutProcess becomes
        // ZoomInProcess.
        m_curZoomState = 
            m_curZoomState == ZoomState.ZoomedIn || m_curZoomState == ZoomState.ZoomInProcess ? 
                ZoomState.ZoomOutProcess : ZoomState.ZoomInProcess;
    }

    protected override void OnEndRotateAndZoomProcess()
    {
        // Only ZoomInProcess ends as ZoomedIn; any other state ends as ZoomedOut.
        m_curZoomState = 
            m_curZoomState == ZoomState.ZoomInProcess ?
                ZoomState.ZoomedIn : ZoomState.ZoomedOut;
    }

    public enum ZoomState
    {
        ZoomedOut,
        ZoomOutProcess,
        ZoomedIn,
        ZoomInProcess
    }
}
