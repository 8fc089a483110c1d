using System;
using System.Collections.Generic;
using Firebase;
using UniRx;
using UnityEngine;

public class RemoteBoolField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

public class RemoteEnumField : RemoteField
{
    public Type EnumType { get; private set; }

    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

/// <summary>
/// Base attribute for config fields that take a remote value. Each subclass turns the remote string
/// into its own type, and TryParse returning false means no converted value should be applied.
/// </summary>
public abstract class RemoteField : Attribute
{
    public abstract bool TryParse(string stringValue, out object convertedValue);
    public string Name { get; private set; }
}

public class RemoteFloatField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

public class RemoteIntField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

public class RemoteIntListField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

public class RemoteJSONField : RemoteField
{
    private Type ObjectType { get; set; }

    public override bool TryParse(string remoteValue, out object convertedValue)
    {
        convertedValue = default(bool);
        return false;
    }
}

public static class ConfigMapper
{
    public static void SetRemappedData(FirebaseConfig origin)
    {
    }

    public static void SetJSON(FirebaseConfig origin, string fieldName, string value)
    {
    }

    public static Dictionary<string, string> GetRemappedData(FirebaseConfig origin)
    {
        return null;
    }
}

public abstract class FirebaseConfig : ScriptableObject
{
    public virtual void UpdateConfig()
    {
    }

    public string GetConfigJSON()
    {
        return null;
    }

    public virtual void SetJSON(string fieldName, string value)
    {
    }
}

[CreateAssetMenu]
public class FirebaseConfigsManager : ScriptableObject
{
    [SerializeField]
    private List<string> m_configsPathes;

    [SerializeField]
    private List<FirebaseConfig> m_firebaseConfigs;

    public List<FirebaseConfig> FirebaseConfigs
    {
        get
        {
            return null;
        }
    }

    public void AddConfig(string path, FirebaseConfig config)
    {
    }

    public bool RemoveConfig(string path)
    {
        return false;
    }
}

public static class FirebaseEventsHandler
{
    /// <summary>
    /// Static, so it is shared by every config for the life of the app domain. It has one list and
    /// no per-config separation.
    /// </summary>
    private static List<AffectedParameter> m_affectedParameters = new List<AffectedParameter>();

    /// <summary>
    /// These strings are the analytics event names, so changing one changes the event name that
    /// gets reported.
    /// </summary>
    private const string ERROR_NAME = "remote_config_issue";

    private const string REMOTE_CONFIG_APPLIED = "remote_config_applied";

    private const string REMOTE_CONFIG_RECEIVED = "remote_config_received";

    private const string REMOTE_CONFIG_TIMEOUT = "remote_config_timeout";

    public static void AddAffectedParameter(AffectedParameter affectedParameter)
    {
    }

    /// <summary>
    /// The isTimeOut flag lets the caller report whether the parameters arrived before or after the
    /// timeout.
    /// </summary>
    public static void LogRemoteConfigParametersEvent(bool isTimeOut)
    {
    }

    public static void LogTimeOutEvent()
    {
    }
    private static void LogEvent(string eventName)
    { 
    }
    
    private static void TryLogAffectedParameters(bool isTimeOut = false)
    {
    }
}

public class FirebaseManager : MonoBehaviour
{
    [Header("Use only in import assets")]
    [SerializeField]
    private bool m_needFetch;

    [SerializeField]
    private FirebaseConfigsManager m_firebaseConfigManagers;

    private Dictionary<string, string> m_defaultConfigs;

    /// <summary>
    /// Public so that other code can refer to this same key name rather than a copy of the string.
    /// </summary>
    public const string DefaultConfigsKey = "firebase_default_config";

    public const string FirebaseGroupId = "group_id";

    public static FirebaseManager Instance { get; private set; }
    
    public FirebaseApp FirebaseApp { get; private set; }
    
    public string AppVersion { get; private set; }
    
    public bool IsReady { get; private set; }
    
    /// <summary>
    /// Reactive, so subscribers get notified when fetching finishes. It is kept apart from
    /// IsFetchTried so a failed attempt can be told apart from a successful fetch.
    /// </summary>
    public BoolReactiveProperty IsFetched { get; private set; }

    /// <summary>
    /// This can be true while IsFetched stays false, for example after a failed fetch.
    /// </summary>
    public BoolReactiveProperty IsFetchTried { get; private set; }

    public bool IsNeedFetch
    {
        get
        {
            return false;
        }
    }

    public string GroupID
    {
        get
        {
            return null;
        }
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    public string GetConfig(string key)
    {
        return null;
    }

    public string GetDefaultConfig(string key)
    {
        return null;
    }

    /// <summary>
    /// isTimeOut defaults to false, the same default as TryLogAffectedParameters, so a plain call
    /// is treated as values arriving in time.
    /// </summary>
    public void UpdateConfigs(bool isTimeOut = false)
    {
    }
    
    public void SetDefaultValue(string key, string value)
    {
    }

    private void CheckAndFixDependencies()
    {
    }

    private void GetTokenAsync()
    {
    }

    private void FetchConfig()
    {
    }

    private void PrepareDefaultConfigs()
    {
    }

    private void SaveDefaultConfigs()
    {
    }
}
