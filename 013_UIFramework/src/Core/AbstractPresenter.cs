/*
 * Presenter base whose Init and Destroy do nothing unless overridden.
 */
namespace UI.Framework.Core
{
    public abstract class AbstractPresenter : IPresenter
    {
        public virtual void Init(AbstractView view)
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
