// DOTween's RotateMode (DG.Tweening): working replacement; how a rotation tween reads its end value.
namespace DG.Tweening
{
	public enum RotateMode
	{
		Fast,
		LocalAxisAdd
	}
}
