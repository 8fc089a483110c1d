/*
 * Drives a character's looping turn routine. StartLogic activates the host object and starts the
 * walk or idle animation, using the Animator when one is set and the legacy Animation component
 * otherwise. It then launches a coroutine on the host MonoBehaviour that takes the configured
 * points from a queue in array order. For each point, that coroutine starts a second coroutine
 * that turns the host's transform to the point's yaw. Both Coroutine handles are kept as fields,
 * so a restart or StopLogic can halt them before idle plays again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterDefaultLogic
{
    #region Fields
    
    private CharacterLogicData m_CharacterLogicData;
    private MonoBehaviour m_TargetMonoBehaviour;
    /// <summary>
    /// Working copy of the configured points. Each cycle dequeues one, and the queue is rebuilt
    /// from the array once it is empty, so the points repeat in order.
    /// </summary>
    private Queue<CharacterPointItem> m_TargetPointsQueue;
    
    private int idle_animation_index_at_start;
    private int walk_animation_speed_at_start;
    private int walk_animation_multiplier_at_start;
    
    private Coroutine m_WalkToRandomPointCoroutine;
    private Coroutine m_SetTargetRotationCoroutine;
    
    #endregion
    
    #region Methods
    
    /// <summary>
    /// StopLogic reads the data stored here, so this must run first. If the host is null, the data
    /// is still kept but nothing starts. Calling it again restarts the loop with a fresh queue and
    /// a new delay.
    /// </summary>
    public void StartLogic(CharacterLogicData characterLogicData, MonoBehaviour targetMonoBehaviour)
    {
        m_TargetMonoBehaviour = targetMonoBehaviour;
        
        m_CharacterLogicData = characterLogicData;
        if (m_TargetMonoBehaviour == null)
            return;
        m_TargetMonoBehaviour.gameObject.SetActive(true);
        
        
        if (SelectAnimation.IsWalk(m_CharacterLogicData.m_AnimationState))
        {
            if (m_CharacterLogicData.m_Animator != null)
            {
                m_CharacterLogicData.m_Animator.PlayInFixedTime(m_CharacterLogicData.walk_animation_name, layer: m_CharacterLogicData.walk_animation_lane);
                // Animator speed scales the whole controller; for example, speed 1 with multiplier
                // 1.5 plays at 1.5x.
                m_CharacterLogicData.m_Animator.speed = m_CharacterLogicData.walk_animation_speed * m_CharacterLogicData.walk_animation_multiplier;
            }
            else
            {
                // The legacy walk clip index comes from the shared manager, while the clip array
                // belongs to this character.
                m_CharacterLogicData.m_AnimationComponent.clip = m_CharacterLogicData.m_AnimationClips[CharacterAnimationsDefaultManager.Instance.walk_animation_index];
                m_CharacterLogicData.m_AnimationComponent.clip.legacy = true;
                
                // Guarded so that a clip already running is left as it is.
                if(m_CharacterLogicData.m_AnimationComponent.IsPlaying(m_CharacterLogicData.m_AnimationComponent.clip.name) == false)
                    m_CharacterLogicData.m_AnimationComponent.Play(m_CharacterLogicData.m_AnimationComponent.clip.name);
                
                m_CharacterLogicData.m_AnimationComponent[m_CharacterLogicData.m_AnimationComponent.clip.name].speed = m_CharacterLogicData.walk_animation_speed * m_CharacterLogicData.walk_animation_multiplier;
            }
        }
        else
        {
            if (m_CharacterLogicData.m_Animator != null)
            {
                m_CharacterLogicData.m_Animator.PlayInFixedTime(m_CharacterLogicData.idle_animation_name, layer: m_CharacterLogicData.idle_animation_lane);
            }
            else
            {
                m_CharacterLogicData.m_AnimationComponent.clip = m_CharacterLogicData.m_AnimationClips[m_CharacterLogicData.idle_animation_index];
                m_CharacterLogicData.m_AnimationComponent.clip.legacy = true;
                if(m_CharacterLogicData.m_AnimationComponent.IsPlaying(m_CharacterLogicData.m_AnimationComponent.clip.name) == false)
                    m_CharacterLogicData.m_AnimationComponent.Play(m_CharacterLogicData.m_AnimationComponent.clip.name);
            }
        }
        
        m_TargetPointsQueue = new Queue<CharacterPointItem>(m_CharacterLogicData.m_Points);

        if (m_WalkToRandomPointCoroutine != null)
        {
            m_TargetMonoBehaviour.StopCoroutine(m_WalkToRandomPointCoroutine);
        }

        // The delay is drawn once, between 2 and 5 seconds, and reused for every cycle of this
        // coroutine.
        m_WalkToRandomPointCoroutine = m_TargetMonoBehaviour.StartCoroutine(WalkToRandomPointCoroutine(Random.Range(2f, 5f)));
    }
    
    /// <summary>
    /// Halts both coroutines, leaving the transform at whatever angle it had reached, then returns
    /// to idle. The legacy path takes its idle clip from the shared manager.
    /// </summary>
    public void StopLogic()
    {
        if (m_SetTargetRotationCoroutine != null)
        {
            m_TargetMonoBehaviour.StopCoroutine(m_SetTargetRotationCoroutine);
        }

        if (m_WalkToRandomPointCoroutine != null)
        {
            m_TargetMonoBehaviour.StopCoroutine(m_WalkToRandomPointCoroutine);
        }

        if (m_CharacterLogicData.m_Animator != null)
        {
            m_CharacterLogicData.m_Animator.PlayInFixedTime(m_CharacterLogicData.idle_animation_name, layer: m_CharacterLogicData.idle_animation_lane);
        }
        else
        {
            m_CharacterLogicData.m_AnimationComponent.clip = CharacterAnimationsDefaultManager.Instance.m_AnimationClips[CharacterAnimationsDefaultManager.Instance.idle_animation_index];
            m_CharacterLogicData.m_AnimationComponent.clip.legacy = true;
            if(m_CharacterLogicData.m_AnimationComponent.IsPlaying(m_CharacterLogicData.m_AnimationComponent.clip.name) == false)
                m_CharacterLogicData.m_AnimationComponent.Play(m_CharacterLogicData.m_AnimationComponent.clip.name);
        }
    }
    
    /// <summary>
    /// Each cycle waits the delay in unscaled time, then again in scaled time after starting a
    /// turn, so with delay 3 and time scale 1 a new turn begins about every 6 seconds. Otherwise it
    /// loops until stopped, and an empty point array ends it for good.
    /// </summary>
    private IEnumerator WalkToRandomPointCoroutine(float delay)
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(delay);
            
            if (m_CharacterLogicData.m_Points.Length == 0)
            {
                break;
            }

            if (m_TargetPointsQueue.Count == 0)
            {
                m_TargetPointsQueue = new Queue<CharacterPointItem>(m_CharacterLogicData.m_Points);
            }
            
            var item = m_TargetPointsQueue.Dequeue();

            // The pose frozen at the end of the last turn moves again.
            if (m_CharacterLogicData.m_Animator != null)
                m_CharacterLogicData.m_Animator.speed = SelectAnimation.IsWalk(m_CharacterLogicData.m_AnimationState)
                    ? m_CharacterLogicData.walk_animation_speed * m_CharacterLogicData.walk_animation_multiplier : 1f;
            
            // Only one turn runs at a time: a newer turn replaces an unfinished one and starts
            // from the current angle.
            if (m_SetTargetRotationCoroutine != null)
            {
                m_TargetMonoBehaviour.StopCoroutine(m_SetTargetRotationCoroutine);
            }
            m_SetTargetRotationCoroutine = m_TargetMonoBehaviour.StartCoroutine(SetTargetRotationCoroutine(item.Rotation, m_CharacterLogicData.rotation_duration));
            
            yield return new WaitForSeconds(delay);
        }
    }
    
    /// <summary>
    /// Interpolates from the rotation held at the start toward the target, one step per frame, over
    /// duration seconds of scaled time.
    /// </summary>
    private IEnumerator SetTargetRotationCoroutine(Quaternion targetRotation, float duration)
    {
        float t = 0;
        Quaternion startRotation = m_TargetMonoBehaviour.transform.rotation;
        while (t < duration)
        {
            // The fraction t / duration rises from 0 toward 1; with duration 0.5, the rotation is
            // halfway after 0.25 s.
            m_TargetMonoBehaviour.transform.rotation = Quaternion.Slerp(startRotation, targetRotation, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        // Snaps exactly to the target, since t usually overshoots the duration. This also covers a
        // duration of zero or less, where the loop never runs.
        m_TargetMonoBehaviour.transform.rotation = targetRotation;
        
        if (m_CharacterLogicData.m_Animator != null)
        {
            // Speed 0 freezes the current pose once the turn ends, until the next step.
            m_CharacterLogicData.m_Animator.speed = 0;
        }
        else
        {
            // The legacy path assigns the idle clip and sets its state speed to 0 without calling
            // Play.
            m_CharacterLogicData.m_AnimationComponent.clip = m_CharacterLogicData.m_AnimationClips[m_CharacterLogicData.idle_animation_index];
            m_CharacterLogicData.m_AnimationComponent.clip.legacy = true;

            m_CharacterLogicData.m_AnimationComponent[m_CharacterLogicData.m_AnimationComponent.clip.name].speed = 0;
        }
    }
    
    #endregion
}
