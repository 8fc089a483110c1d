// Obi's ObiRopeCursor: plain stand-in for the cursor that changes a rope's length; state only.
using UnityEngine;

namespace Obi
{
	public class ObiRopeCursor : MonoBehaviour
	{
	}
}
