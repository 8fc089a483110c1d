/*
 * Base component for applying a gift config, optionally tagged with a placement string.
 */
using UnityEngine;

public abstract class GetGift : MonoBehaviour
{
    public abstract void Apply(GiftConfig config);
    public abstract void Apply(GiftConfig config, string placement);
}
