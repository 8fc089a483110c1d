/*
 * Runs a physics puzzle in which balls inside a cut-open mesh roll into a finish trigger, and
 * completes once enough distinct balls have arrived. Awake records each ball's start position
 * relative to this object and sets its starting friction. The trigger callback collects finished
 * balls in a set and, past the threshold, stops all ball collisions, tweens the intact mesh onto
 * this object's transform over 2 seconds, then swaps the meshes and completes the module.
 * ResetModule restores the recorded positions, friction and collisions, so it depends on Awake
 * having built the position map.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HourGlassScript : ModuleClass
{
    [SerializeField] private GameObject             normalVersionMesh;
    [SerializeField] private GameObject             cutVersionMesh;
    [SerializeField] protected TriggerEventsWithoutStay
        m_FinishTriggerEventsWithoutStay;
    [SerializeField] protected Transform            m_BallsParentTransform;
    
    [SerializeField, Range(0, 1)] 
    protected float                                 m_RequiredFinishPercent;
    /// <summary>
    /// Ball count needed to finish, as percent times ball count; 0.6 × 5 gives 3, and 0.5 × 5 gives
    /// 2.5, which the float comparison rounds up to 3 balls in effect.
    /// </summary>
    private float                                   m_RequiredFinishPercentRelative;
    private Dictionary<Collider, Vector3>           m_BallsStartPositions;
    private int                                     m_BallsCount;
    /// <summary>
    /// Holds distinct colliders, so a ball that leaves and re-enters the finish trigger is counted
    /// once.
    /// </summary>
    private HashSet<Collider>                       m_FinishedBallsHashSet = new HashSet<Collider>();

    [Header("DEBUG"), SerializeField, Range(0, 1)] 
    protected float                                 m_StartDynamicFriction;
    [SerializeField, Range(0, 1)] 
    protected float                                 m_FinishDynamicFriction;
    private float m_StartTime;
    [SerializeField] private bool                   m_Interactable = true;
    private bool                                    m_IsComplete;
    
    

    public override ModuleType ModuleType => ModuleType.HourGlass;

    protected override void Awake()
    {
        base.Awake();

        // Only the enter callback is registered; the other two slots are left null.
        m_FinishTriggerEventsWithoutStay.SetCallbacks(
            null,
            OnFinishTriggerEventsWithoutStayEntered,
            null);

        // A non-interactable hourglass shows just the intact mesh and skips all ball setup.
        if (IsInteractable())
        {
            cutVersionMesh.SetActive(true);
            normalVersionMesh.SetActive(false);

            Transform gameTransform = gameObject.transform;

            m_BallsStartPositions = new Dictionary<Collider, Vector3>();

            for (int i = 0; i < m_BallsParentTransform.childCount; i++)
            {
                Transform ballTransform     = m_BallsParentTransform.GetChild(i);
                Collider  ballCollider      = ballTransform.GetComponent<Collider>();

                // Positions are stored local to this object so a reset puts the balls back in the
                // right place even after the object has moved.
                m_BallsStartPositions.Add(ballCollider,
                    gameTransform.InverseTransformPoint(ballTransform.position));

                m_BallsCount                 += 1;
                ballCollider.material.dynamicFriction
                                            =  m_StartDynamicFriction;
            }
            
            m_RequiredFinishPercentRelative =  m_RequiredFinishPercent * m_BallsCount;
        }
        else
        {
            cutVersionMesh.SetActive(false);
            normalVersionMesh.SetActive(true);
        }
    }

    private void OnFinishTriggerEventsWithoutStayEntered(Collider otherCollider)
    {
        if (!m_FinishedBallsHashSet.Contains(otherCollider))
        {
            // Friction switches to the finish value only on a ball's first entry.
            otherCollider.material.dynamicFriction   = m_FinishDynamicFriction;

            m_FinishedBallsHashSet.Add(otherCollider);
        }

        // The completion flag keeps balls that arrive after success from re-running the closing
        // sequence.
        if (m_IsComplete
            || m_FinishedBallsHashSet.Count < m_RequiredFinishPercentRelative)
            return;
        
        m_IsComplete = true;
        Debug.Log($"Finished {name} successfully!");

        // Collisions are turned off on every ball so none can hit anything or re-enter the trigger
        // during the closing animation.
        for (int i = 0; i < m_BallsParentTransform.childCount; i++)
            m_BallsParentTransform.GetChild(i).GetComponent<Rigidbody>().detectCollisions = false;

        // The move, scale and rotate tweens all last 2 seconds and end on this object's world
        // position, local scale and local rotation.
        new TweenKit_TweenActions().MoveTo(normalVersionMesh.transform,
                        gameObject.transform.position,
                        2f,
                        easeType: DG.Tweening.Ease.OutSine);
        new TweenKit_TweenActions().ScaleTo(normalVersionMesh.transform,
                        gameObject.transform.localScale,
                        2f,
                        easeType: DG.Tweening.Ease.OutSine);
        new TweenKit_TweenActions().RotateTo(normalVersionMesh.transform,
                        gameObject.transform.localRotation.eulerAngles,
                        2f,
                        easeType: DG.Tweening.Ease.OutSine);
        
        
        // The mesh swap waits the same 2 seconds, so the intact mesh replaces the cut one only
        // once the tweens are done.
        DOVirtual.DelayedCall(2f, () =>
        {
            normalVersionMesh.SetActive(true);
            cutVersionMesh.SetActive(false);
        });
        
        // Completion is also delayed by the same 2 seconds as the animation.
        EndSuccessfully(playerEconomyChange: Constants.TASK_REWARD, duration: 2f);
    }

    private bool IsInteractable() => m_Interactable;

    /// <summary>The module completes once its closing animation of the given length is over.</summary>
    private void EndSuccessfully(int playerEconomyChange, float duration)
        => DOVirtual.DelayedCall(duration, TryCompleteModule);

    public override void SetupModuleLayers() { }

    protected override void Interact(GameObject interactObject)
    {
    }

    public override void ResetModule()
    {
        // Both flags are cleared so the finish threshold can trigger again.
        m_IsComplete = false;
        completed = false;

        // Restores friction, collision detection and the positions stored local to the game object.
        foreach (KeyValuePair<Collider, Vector3> pair in m_BallsStartPositions)
        {
            pair.Key.material.dynamicFriction = m_StartDynamicFriction;
            // TransformPoint turns the stored local point back into world space using the object's
            // current transform.
            pair.Key.transform.position = gameObject.transform.TransformPoint(pair.Value);
            pair.Key.GetComponent<Rigidbody>().detectCollisions = true;
        }
        
        // Clearing the set restarts the finished count at zero.
        m_FinishedBallsHashSet.Clear();
    }
}
