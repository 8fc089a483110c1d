// Photon.Realtime.Player (a player in a Photon room): plain stand-in that keeps its custom properties.
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
	public class Player
	{
		public Hashtable CustomProperties { get; } = new Hashtable();

		public bool SetCustomProperties(Hashtable propertiesToSet)
		{
			foreach (var property in propertiesToSet)
				CustomProperties[property.Key] = property.Value;
			return true;
		}
	}
}
