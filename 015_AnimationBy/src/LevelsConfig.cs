using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class LevelsConfig : FirebaseConfig
{
    /// <summary>
    /// Filled from the remote JSON through the RemoteJSONField attribute, so field names in Level
    /// must match the JSON keys.
    /// </summary>
    [RemoteJSONField] 
    public List<Level> levels;

    /// <summary>The level ranges the next level is drawn from, in order.</summary>
    public LevelSegment[] segments;
    
    #region Editor

    [ContextMenu("ToJson")]
    private void ToJson()
    {
        
    }

    #endregion
     
}

#region Level

[System.Serializable]
public class Level
{
    /// <summary>
    /// Snake-case names match the remote JSON keys; renaming them breaks loading.
    /// </summary>
    public int level_number;
    public string level_name;

    /// <summary>A bonus level's kind (a BonusType).</summary>
    public int type;

    public ElevatorLevel elevator;

    public enum BonusType
    {
        Standard,
        Shredder,
        Feet
    }

    public ElevatorLevel GetElevatorLevel() => elevator;

    public override string ToString()
    {
        return level_name;
    }
}

#endregion
