// Photon.Pun.PhotonNetwork (Photon's multiplayer network): plain stand-in, state only; there is always the local player and no network.
namespace Photon.Pun
{
	public static class PhotonNetwork
	{
		public static Realtime.Player LocalPlayer { get; } = new Realtime.Player();
	}
}
