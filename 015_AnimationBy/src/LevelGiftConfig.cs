using Model.Item;

/// <summary>A gift a level gives by its kind (a tool, a loot box), which the result screens show and hand out.</summary>
public class LevelGiftConfig : GiftConfig
{
    public override IItem GetGiftItem() => null;
}
