using Commands;
using MetaPeriodicReward.Model;
using Storage;

/// <summary>
/// Writes the periodic reward's progress under its own key.
/// </summary>
public class SavePeriodicRewardCommand : AbstractCommand
{
    public const string KEY = "PeriodicReward";

    private readonly IStorage m_storage;
    private readonly PeriodicRewardData m_data;

    public SavePeriodicRewardCommand(IStorage storage, PeriodicRewardData data)
    {
        m_storage = storage;
        m_data = data;
    }

    /// <summary>
    /// The saved progress, or a new one when nothing was saved yet.
    /// </summary>
    public static PeriodicRewardData Load(IStorage storage)
    {
        return storage.HasKey(KEY) ? storage.Load<PeriodicRewardData>(KEY) : new PeriodicRewardData();
    }

    public override void Execute()
    {
        m_storage.Save(KEY, m_data);
        OnCompleted(true);
    }

    public class Factory : Zenject.PlaceholderFactory<SavePeriodicRewardCommand>
    {
    }
}
