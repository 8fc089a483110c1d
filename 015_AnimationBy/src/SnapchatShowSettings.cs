/*
 * Asset holding two serialized integer settings, each defaulting to 1, which other code reads
 * through read-only properties.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu( fileName = "SnapchatShowSettings", menuName = "ScriptableObjects/SnapchatShowSettings")]
public class SnapchatShowSettings : ScriptableObject
{
    [SerializeField] int m_startShowLoadingScreenLogin = 1;
    [SerializeField] int m_startShowRoomUiLogin = 1;

    public int StartShowLoadingScreenLogin => m_startShowLoadingScreenLogin;
    public int StartShowRoomUiLogin => m_startShowRoomUiLogin;
}
