// DOTween's callback delegates (DG.Tweening): working replacement.
namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate void TweenCallback<in T>(T value);

	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T value);
}
