// DOTween's DOTweenComponent (DG.Tweening): working replacement; the hidden object whose Update advances the tweens by the engine's time.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenComponent : MonoBehaviour
	{
		private void Update() => DOTween.Update(Time.deltaTime);
	}
}
