using System;
using System.Collections.Generic;

[Serializable]
public struct AffectedParameter
{
    public string parameterName; /// The Name of parameter
    public string receivedValue; /// The value which received from Firebase
    public string appliedValue; /// The value which applied to app
}

/// <summary>
/// One report per application version, listing every setting whose received value differed from the
/// value the app used.
/// </summary>
public struct RemoteConfigIssue
{
    public string applicationVersion;
    public List<AffectedParameter> affectedParameters;
}
