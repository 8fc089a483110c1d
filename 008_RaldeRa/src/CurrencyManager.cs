using Model.Item.Currency;

/// <summary>
/// The player's coins for the screens made outside the container; the workshop hands them on.
/// </summary>
public static class CurrencyManager
{
    public static CoinsCurrency Coins { get; set; }

    public static double CurrentAmount => Coins?.Value ?? 0;
}
