// DOTween's RotateMode (DG.Tweening): working replacement; the stand-in turns the euler angles toward the end value in every mode.
namespace DG.Tweening
{
	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		WorldAxisAdd,
		LocalAxisAdd
	}
}
