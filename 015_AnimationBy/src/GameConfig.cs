using System.Collections.Generic;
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

    /// <summary>The awards levels give.</summary>
    public List<Award> AwardConfig = new List<Award>();

    /// <summary>The bombs not to play (their codes, lower case).</summary>
    public List<string> UnsafeBombsIds = new List<string>();

    [System.Serializable]
    public class Award
    {
        public int level;
        /// <summary>A GiftResource.GiftType.</summary>
        public int type;
        /// <summary>A GiftTriggerType.</summary>
        public int triggerType;
        /// <summary>1: given too when the level is passed over in between.</summary>
        public int isInBetween;
        public GiftViewConfig view;
    }
}
