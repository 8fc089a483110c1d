/*
 * Sets the parent's world rotation to a serialized quaternion on Awake, and again from the
 * inspector context menu.
 */
using UnityEngine;

public class ParentScriptRotator : MonoBehaviour
{
   
    [SerializeField] private Quaternion m_targetRotation;

    public void Awake()
    {
        transform.parent.rotation = m_targetRotation;
    }

    [ContextMenu("FixRotation")]
    public void FixRotation()
    {
        transform.parent.rotation = m_targetRotation;
    }
}
