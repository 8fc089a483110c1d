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

    public override string ToString()
    {
        return level_name;
    }
}

#endregion
