using UnityEngine;

/// <summary>
/// Scene singleton holding the default animation clips of the workshop's characters and which of them
/// are the walk and idle ones.
/// </summary>
public class CharacterAnimationsDefaultManager : MonoBehaviour
{
    public static CharacterAnimationsDefaultManager Instance { get; private set; }

    public int walk_animation_index;
    public int idle_animation_index;
    public AnimationClip[] m_AnimationClips;

    private void Awake()
    {
        Instance = this;
    }
}
