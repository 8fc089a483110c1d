// ExitGames.Client.Photon.Hashtable (Photon's properties table): plain stand-in, a dictionary.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
	}
}
