// Firebase (FirebaseApp): plain stand-in; the app object the remote-config manager names.
namespace Firebase
{
	public class FirebaseApp
	{
	}
}
