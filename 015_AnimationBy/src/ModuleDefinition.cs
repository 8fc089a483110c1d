using System;

/// <summary>
/// A module's definition in its level: which randomization runs on it (none when unset) and the
/// clue shown after a wrong answer.
/// </summary>
[Serializable]
public class ModuleDefinition
{
    public int? RandomId;
    public string FailRedirectClue;
}
