using System;
using UniRx;

/// <summary>
/// Whether the player has bought the removal of ads, and who listens for that change. No purchase is
/// granted here, so ads stay on.
/// </summary>
public class LoseAdsHelper
{
    private static LoseAdsHelper s_instance;

    public static LoseAdsHelper Instance => s_instance ??= new LoseAdsHelper();

    public BoolReactiveProperty IsAdFree { get; } = new BoolReactiveProperty(false);

    private event Action OnLoseChanged;

    private LoseAdsHelper()
    {
        IsAdFree.Subscribe(_ => OnLoseChanged?.Invoke());
    }

    public void AddListenerOnLoseChanged(Action listener) => OnLoseChanged += listener;

    public void RemoveAllListenersLoseChanged() => OnLoseChanged = null;
}
