/*
 * Init receives the presenter's view at Start; Destroy runs at view teardown.
 */
namespace UI.Framework.Core
{
    public interface IPresenter
    {
        void Init(AbstractView view);
        void Destroy();
    }
}
