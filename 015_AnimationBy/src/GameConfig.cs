using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/GameConfig")]
public class GameConfig : FirebaseConfig
{
    /// <summary>
    /// Each field's Remote attribute matches its type, int or bool.
    /// </summary>
    [RemoteIntField]
    public int rateUsLevel;
    [RemoteBoolField]
    public bool rateUsShowStarsInHeader;
    [RemoteIntField]
    public int rateUsRewards;
}
