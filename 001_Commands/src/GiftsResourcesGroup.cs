/*
 * Serializable wrapper that stores an array of gift resource data as one group.
 */
using System;

[Serializable]
public class GiftsResourcesGroup
{
    public GiftResourcesData[] giftResourcesDatas;
}
