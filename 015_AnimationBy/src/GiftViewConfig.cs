/// <summary>A gift as the result screens show it: its name.</summary>
[System.Serializable]
public class GiftViewConfig
{
    public string giftName;
}
