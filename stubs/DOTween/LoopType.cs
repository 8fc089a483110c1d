// DOTween's LoopType (DG.Tweening): working replacement; how a looping tween starts its next loop.
namespace DG.Tweening
{
	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}
}
