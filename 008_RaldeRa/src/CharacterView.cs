/*
 * Hosts one character: it keeps the logic data set in the inspector, owns a CharacterDefaultLogic
 * created on the first Setup, and plays an appearance effect. ShowAppearanceFX hides the child
 * renderers, plays a particle effect, waits, shows the renderers again and then calls Setup. Setup
 * starts the turn routine, or stops it if StopSetup was called earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CharacterView : MonoBehaviour
{
    #region Fields

    [SerializeField] protected CharacterPointItem[] m_SpawnPositions;
    [SerializeField] protected CharacterLogicData m_CharacterLogicData;
    
    private CharacterDefaultLogic m_CharacterDefaultLogic;
    
    private Transform m_CachedTransform;
    private Renderer[] m_MeshRenderers;
    
    [SerializeField] protected ParticleSystem m_AppearanceFXPrefab;
    private ParticleSystem m_AppearanceFXParticleSystem;

    private bool m_is_logic_was_stop = false;
    
    #endregion
    
    #region Getters

    public CharacterPointItem[] SpawnPositions
    {
        get => m_SpawnPositions;
        set => m_SpawnPositions = value;
    }
    
    public CharacterLogicData CharacterLogicData => m_CharacterLogicData;

    #endregion

    #region Methods
    
    private void Awake()
    {
        m_CachedTransform = transform;
        // Includes inactive children, so the effect also hides and shows those renderers.
        m_MeshRenderers = GetComponentsInChildren<Renderer>(true);
    }

    public void Setup()
    {
        // Once StopSetup sets the flag it is never cleared here, so later calls only stop the
        // logic.
        if(m_is_logic_was_stop == false)
        {
            if (m_CharacterDefaultLogic == null)
            {
                m_CharacterDefaultLogic = new CharacterDefaultLogic();
            }
            
            m_CharacterDefaultLogic.StartLogic(m_CharacterLogicData, this);
        }        
        else
        {
            if (m_CharacterDefaultLogic != null)
            {
                m_CharacterDefaultLogic.StopLogic();
            }
        }
    }

    public void StopSetup()
    {
        m_is_logic_was_stop = true;
    }

    private Coroutine m_ShowAppearanceFXCoroutine;
    
    /// <summary>
    /// A new call cancels a pending one, so only the latest delay ends in Setup.
    /// </summary>
    public void ShowAppearanceFX(float delay)
    {
        if (m_ShowAppearanceFXCoroutine != null)
        {
            StopCoroutine(m_ShowAppearanceFXCoroutine);
        }
        m_ShowAppearanceFXCoroutine = StartCoroutine(ShowAppearanceFXCoroutine(delay));
    }
    
    private IEnumerator ShowAppearanceFXCoroutine(float delay)
    {
        if (m_AppearanceFXParticleSystem == null && m_AppearanceFXPrefab != null)
        {
            // Created once, parented to this object, and reused on later calls.
            m_AppearanceFXParticleSystem = Instantiate(m_AppearanceFXPrefab, m_CachedTransform.position, Quaternion.identity);
            m_AppearanceFXParticleSystem.transform.parent = m_CachedTransform;
        }
        
        for (int i = 0; i < m_MeshRenderers.Length; i++)
        {
            m_MeshRenderers[i].enabled = false;
        }
        
        if (m_AppearanceFXParticleSystem != null)
        {
            m_AppearanceFXParticleSystem.Play();
        }
        
        yield return new WaitForSeconds(delay);
        
        for (int i = 0; i < m_MeshRenderers.Length; i++)
        {
            m_MeshRenderers[i].enabled = true;
        }
        
        // Runs only after the delay, so the logic begins once the character is visible again.
        Setup();
    }
    #endregion
}
