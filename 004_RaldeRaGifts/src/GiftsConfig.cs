/*
 * A gift settings asset created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldeRa.Gifts
{
	[CreateAssetMenu]
	public class GiftsConfig : ScriptableObject
	{
		// Fields
		public bool Enabled;

		public List<GiftConfig> m_gifts;

		/// <summary>
		/// Three fields carry remote attributes: two JSON fields and one int field.
		/// </summary>
		[RemoteJSONField]
		public List<PostLevelGifts> postLevelsGifts;

		[RemoteIntField]
		public int giftOpenCount;

		[RemoteJSONField]
		public ShowGiftParamsInRandomLevels giftShowInRandomLevels;
	}
}
