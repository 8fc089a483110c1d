/*
 * A ScriptableObject asset that maps each gift id to the background and fill sprites of its
 * progress bar.
 */
using System;
using UnityEngine;

[CreateAssetMenu]
public class BonusLevelGiftsToIcons : ScriptableObject
{
    [Serializable]
    public class BonusLevelGiftToIcons
    {
        [GiftId]
        public string m_giftId;

        public Sprite m_progressBackgroundSprite;

        public Sprite m_progressFillSprite;
    }

    public BonusLevelGiftToIcons[] Configs;
}
