/*
 * Holds the gift config given by Initialize and hands it to GetGift when Apply is called;
 * subclasses extend Initialize to display it.
 */
using UnityEngine;
using Zenject;

public class GiftItemBase : MonoBehaviour
{
    [SerializeField] private GetGift m_getGift;
    [Inject] protected GiftsResources m_giftsResources;
   
    private GiftConfig m_config;

    public GiftConfig GiftConfig => m_config;

    public virtual void Initialize(GiftConfig config)
    {
        m_config = config;
    }

    public void Apply()
    {
        m_getGift.Apply(m_config);
    }
}
