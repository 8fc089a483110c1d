/*
 * Maps fields of ScriptableObject configs that carry a RemoteField attribute onto Firebase Remote
 * Config keys, and reports the outcome to Firebase Analytics. At startup FirebaseManager resolves
 * Firebase dependencies. It then writes each config's current remote fields, as JSON strings, into
 * the remote config defaults and PlayerPrefs, then fetches and activates remote values, signalling
 * progress through IsFetched and IsFetchTried. UpdateConfigs has ConfigMapper read each key
 * through FirebaseManager.Instance, parse it with the field's attribute and store it in the field.
 * Keys whose received string differs from the applied value's JSON are queued in
 * FirebaseEventsHandler and sent as one analytics event after the applied or received event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniRx;
using UnityEngine;

/// <summary>
/// bool.TryParse ignores case, so "True" and "false" both parse.
/// </summary>
public class RemoteBoolField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        bool isParsed = bool.TryParse(stringValue, out bool value);
        // On failure this is false, but the false result makes SetRemappedData leave the field
        // unchanged.
        convertedValue = value;
        return isParsed;
    }
}

public class RemoteEnumField : RemoteField
{
    public Type EnumType { get; private set; }

    public override bool TryParse(string stringValue, out object convertedValue)
    {
        convertedValue = null;
        // With ignoreCase true, "hard" and "Hard" match the same member; a null EnumType fails
        // every value.
        return EnumType != null && Enum.TryParse(EnumType, stringValue, true, out convertedValue);
    }
}

/// <summary>
/// Marks a config field as remote and supplies the parser for its string value; ConfigMapper finds
/// fields by this base type, counting inherited attribute types.
/// </summary>
public abstract class RemoteField : Attribute
{
    public abstract bool TryParse(string stringValue, out object convertedValue);
    /// <summary>
    /// When null, GetKey uses the field's own name as the remote key.
    /// </summary>
    public string Name { get; private set; }
}

public class RemoteFloatField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        // NumberStyles.Float has no thousands separator and the culture is invariant, so "1.5"
        // parses on any device locale while "1,5" fails.
        bool isParsed = float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        convertedValue = value;
        return isParsed;
    }
}

public class RemoteIntField : RemoteField
{
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        // NumberStyles.Integer allows a sign and surrounding spaces but no decimals, so "12.0"
        // fails.
        bool isParsed = int.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
        convertedValue = value;
        return isParsed;
    }
}

public class RemoteIntListField : RemoteField
{
    /// <summary>
    /// A list of ints written "1,2,3" or "[1,2,3]".
    /// </summary>
    public override bool TryParse(string stringValue, out object convertedValue)
    {
        var values = new List<int>();
        convertedValue = values;
        // Outer spaces and brackets are trimmed and empty items dropped: "[1, 2,3]" gives 1, 2 and
        // 3, while null or "[]" gives an empty list and succeeds.
        foreach (string item in (stringValue ?? "").Trim('[', ']', ' ').Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            // One bad item fails the whole value, so the field keeps its old list.
            if (!int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                return false;
            values.Add(value);
        }
        return true;
    }
}

public class RemoteJSONField : RemoteField
{
    private Type ObjectType { get; set; }

    /// <summary>
    /// Hands on the remote JSON text when it is well-formed; the config reads it into its field
    /// through SetJSON.
    /// </summary>
    public override bool TryParse(string remoteValue, out object convertedValue)
    {
        // The raw text is handed on rather than the parsed token, so SetJSON can deserialize it
        // into the field's declared type.
        convertedValue = remoteValue;
        try
        {
            JToken.Parse(remoteValue);
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }
}

public static class ConfigMapper
{
    /// <summary>
    /// Private instance fields are included, so serialized private fields can be remote too.
    /// </summary>
    private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Applies the received value of each remote field through the parser of its attribute; a value
    /// that does not parse leaves the field as it is. Each setting whose received value differs from
    /// the applied one is recorded as an affected parameter.
    /// </summary>
    public static void SetRemappedData(FirebaseConfig origin)
    {
        foreach (FieldInfo field in GetRemoteFields(origin))
        {
            RemoteField attribute = field.GetCustomAttribute<RemoteField>(true);
            // GetConfig needs FirebaseManager.Instance, so this runs only once the manager has
            // woken.
            if (!attribute.TryParse(FirebaseManager.Instance.GetConfig(GetKey(field)), out object value))
                continue;
            // JSON fields go through the config's virtual SetJSON, letting a subclass take over
            // their assignment.
            if (attribute is RemoteJSONField)
                origin.SetJSON(field.Name, (string)value);
            else
                field.SetValue(origin, field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture) : value);
        }

        // Runs after every assignment, so a field that failed to parse is compared using the value
        // it kept. Example: an int field holds 5 and "abc" arrives; parsing fails, the applied "5"
        // differs from "abc", and the key is recorded.
        foreach (KeyValuePair<string, string> applied in GetRemappedData(origin))
        {
            string received = FirebaseManager.Instance.GetConfig(applied.Key);
            if (received != applied.Value)
                FirebaseEventsHandler.AddAffectedParameter(new AffectedParameter { parameterName = applied.Key, receivedValue = received, appliedValue = applied.Value });
        }
    }

    public static void SetJSON(FirebaseConfig origin, string fieldName, string value)
    {
        FieldInfo field = origin.GetType().GetField(fieldName, FieldFlags);
        // fieldName must be a field of the config's own type visible to FieldFlags.
        field.SetValue(origin, JsonConvert.DeserializeObject(value, field.FieldType));
    }

    /// <summary>
    /// The remote fields' current values as remote config strings, by remote key.
    /// </summary>
    public static Dictionary<string, string> GetRemappedData(FirebaseConfig origin)
    {
        // Values are JSON text, e.g. 5 gives "5" and a list gives "[1,2,3]". ToDictionary throws
        // when two remote fields share a key.
        return GetRemoteFields(origin).ToDictionary(GetKey, field => JsonConvert.SerializeObject(field.GetValue(origin)));
    }

    private static IEnumerable<FieldInfo> GetRemoteFields(FirebaseConfig origin)
    {
        // GetFields does not return private fields declared in base classes, so those are never
        // remote.
        return origin.GetType().GetFields(FieldFlags).Where(field => field.IsDefined(typeof(RemoteField), true));
    }

    private static string GetKey(FieldInfo field)
    {
        return field.GetCustomAttribute<RemoteField>(true).Name ?? field.Name;
    }
}

public abstract class FirebaseConfig : ScriptableObject
{
    public virtual void UpdateConfig()
    {
        ConfigMapper.SetRemappedData(this);
    }

    public string GetConfigJSON()
    {
        // A JSON object mapping each remote key to its value's JSON string.
        return JsonConvert.SerializeObject(ConfigMapper.GetRemappedData(this));
    }

    public virtual void SetJSON(string fieldName, string value)
    {
        ConfigMapper.SetJSON(this, fieldName, value);
    }
}

[CreateAssetMenu]
public class FirebaseConfigsManager : ScriptableObject
{
    /// <summary>
    /// Parallel to m_firebaseConfigs: entry i is the path of config i, and AddConfig and
    /// RemoveConfig change both lists at the same index.
    /// </summary>
    [SerializeField]
    private List<string> m_configsPathes;

    [SerializeField]
    private List<FirebaseConfig> m_firebaseConfigs;

    public List<FirebaseConfig> FirebaseConfigs
    {
        get
        {
            return m_firebaseConfigs;
        }
    }

    public void AddConfig(string path, FirebaseConfig config)
    {
        m_configsPathes.Add(path);
        m_firebaseConfigs.Add(config);
    }

    public bool RemoveConfig(string path)
    {
        // If a path repeats, only its first entry and the config at that index are removed.
        int index = m_configsPathes.IndexOf(path);
        if (index < 0)
            return false;
        m_configsPathes.RemoveAt(index);
        m_firebaseConfigs.RemoveAt(index);
        return true;
    }
}

public static class FirebaseEventsHandler
{
    /// <summary>
    /// Shared by every config in an update pass, so one report covers them all.
    /// </summary>
    private static List<AffectedParameter> m_affectedParameters = new List<AffectedParameter>();

    private const string ERROR_NAME = "remote_config_issue";

    private const string REMOTE_CONFIG_APPLIED = "remote_config_applied";

    private const string REMOTE_CONFIG_RECEIVED = "remote_config_received";

    private const string REMOTE_CONFIG_TIMEOUT = "remote_config_timeout";

    public static void AddAffectedParameter(AffectedParameter affectedParameter)
    {
        m_affectedParameters.Add(affectedParameter);
    }

    /// <summary>
    /// The isTimeOut flag lets the caller report whether the parameters arrived before or after the
    /// timeout: in time they are applied, after it they are only received.
    /// </summary>
    public static void LogRemoteConfigParametersEvent(bool isTimeOut)
    {
        LogEvent(isTimeOut ? REMOTE_CONFIG_RECEIVED : REMOTE_CONFIG_APPLIED);
        TryLogAffectedParameters(isTimeOut);
    }

    public static void LogTimeOutEvent()
    {
        LogEvent(REMOTE_CONFIG_TIMEOUT);
    }
    private static void LogEvent(string eventName)
    { 
        FirebaseAnalytics.LogEvent(eventName);
    }
    
    /// <summary>
    /// One report for the settings recorded since the last one, which are then forgotten.
    /// </summary>
    private static void TryLogAffectedParameters(bool isTimeOut = false)
    {
        if (m_affectedParameters.Count == 0)
            return;
        // The list is copied before Clear so the report keeps its entries.
        var issue = new RemoteConfigIssue { applicationVersion = Application.version, affectedParameters = new List<AffectedParameter>(m_affectedParameters) };
        m_affectedParameters.Clear();
        // The issue goes as one JSON string parameter beside an "is_timeout" text flag.
        FirebaseAnalytics.LogEvent(ERROR_NAME, new Parameter("issue", JsonConvert.SerializeObject(issue)), new Parameter("is_timeout", isTimeOut ? "true" : "false"));
    }
}

public class FirebaseManager : MonoBehaviour
{
    [Header("Use only in import assets")]
    [SerializeField]
    private bool m_needFetch;

    [SerializeField]
    private FirebaseConfigsManager m_firebaseConfigManagers;

    /// <summary>
    /// Null until dependencies resolve and PrepareDefaultConfigs runs; GetDefaultConfig returns
    /// null before then.
    /// </summary>
    private Dictionary<string, string> m_defaultConfigs;

    public const string DefaultConfigsKey = "firebase_default_config";

    public const string FirebaseGroupId = "group_id";

    public static FirebaseManager Instance { get; private set; }
    
    public FirebaseApp FirebaseApp { get; private set; }
    
    public string AppVersion { get; private set; }
    
    public bool IsReady { get; private set; }
    
    /// <summary>
    /// IsFetched tells whether remote values were activated; IsFetchTried only that the attempt has
    /// ended, whether it worked or not.
    /// </summary>
    public BoolReactiveProperty IsFetched { get; private set; }

    public BoolReactiveProperty IsFetchTried { get; private set; }

    public bool IsNeedFetch
    {
        get
        {
            return m_needFetch;
        }
    }

    public string GroupID
    {
        get
        {
            return GetConfig(FirebaseGroupId);
        }
    }

    private void Awake()
    {
        // Set in Awake so ConfigMapper can reach GetConfig before Start; a later instance replaces
        // it.
        Instance = this;
        AppVersion = Application.version;
        IsFetched = new BoolReactiveProperty();
        IsFetchTried = new BoolReactiveProperty();
    }

    private void Start()
    {
        CheckAndFixDependencies();
    }

    /// <summary>
    /// The remote value of the key, or its default when no remote value came.
    /// </summary>
    public string GetConfig(string key)
    {
        return FirebaseRemoteConfig.DefaultInstance.GetValue(key).StringValue;
    }

    public string GetDefaultConfig(string key)
    {
        return m_defaultConfigs != null && m_defaultConfigs.TryGetValue(key, out string value) ? value : null;
    }

    /// <summary>
    /// Every config is updated before the event is logged, so their affected parameters all go into
    /// one report.
    /// </summary>
    public void UpdateConfigs(bool isTimeOut = false)
    {
        foreach (FirebaseConfig config in m_firebaseConfigManagers.FirebaseConfigs)
            config.UpdateConfig();
        FirebaseEventsHandler.LogRemoteConfigParametersEvent(isTimeOut);
    }
    
    public void SetDefaultValue(string key, string value)
    {
        // Needs m_defaultConfigs, so it only works once dependencies have resolved; each call
        // rewrites PlayerPrefs and the remote defaults.
        m_defaultConfigs[key] = value;
        SaveDefaultConfigs();
    }

    private void CheckAndFixDependencies()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
        {
            // IsFetchTried is raised while IsReady and IsFetched stay false, so waiters stop
            // waiting without remote values.
            if (task.Result != DependencyStatus.Available)
            {
                Debug.LogError($"Could not resolve all Firebase dependencies: {task.Result}");
                IsFetchTried.Value = true;
                return;
            }
            FirebaseApp = FirebaseApp.DefaultInstance;
            IsReady = true;
            // Defaults come before the fetch, so every key has a value even if fetching fails.
            PrepareDefaultConfigs();
            FetchConfig();
        });
    }

    private void GetTokenAsync()
    {
    }

    /// <summary>
    /// IsFetched is raised before IsFetchTried, so a waiter sees the fetched values first.
    /// </summary>
    private void FetchConfig()
    {
        // A zero cache expiration asks the server for fresh values instead of using cached ones.
        FirebaseRemoteConfig.DefaultInstance.FetchAsync(TimeSpan.Zero).ContinueWithOnMainThread(fetch =>
        {
            if (fetch.IsFaulted || fetch.IsCanceled)
            {
                Debug.LogWarning("Remote config fetch failed");
                IsFetchTried.Value = true;
                return;
            }
            FirebaseRemoteConfig.DefaultInstance.ActivateAsync().ContinueWithOnMainThread(activate =>
            {
                // Fetched values reach GetConfig only after activation, so IsFetched follows its
                // outcome.
                IsFetched.Value = !activate.IsFaulted;
                IsFetchTried.Value = true;
            });
        });
    }

    /// <summary>
    /// The configs' own values are the defaults that stand wherever no remote value comes.
    /// </summary>
    private void PrepareDefaultConfigs()
    {
        // When configs share a key, the config later in the list sets its default.
        m_defaultConfigs = new Dictionary<string, string>();
        foreach (FirebaseConfig config in m_firebaseConfigManagers.FirebaseConfigs)
            foreach (KeyValuePair<string, string> pair in ConfigMapper.GetRemappedData(config))
                m_defaultConfigs[pair.Key] = pair.Value;
        SaveDefaultConfigs();
    }

    private void SaveDefaultConfigs()
    {
        PlayerPrefs.SetString(DefaultConfigsKey, JsonConvert.SerializeObject(m_defaultConfigs));
        // SetDefaultsAsync takes object values, hence the boxing of each string.
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(m_defaultConfigs.ToDictionary(pair => pair.Key, pair => (object)pair.Value));
    }
}
