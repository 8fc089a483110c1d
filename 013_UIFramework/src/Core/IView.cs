/*
 * View contract: a config id, settable properties, a close notification, setup and teardown.
 */
using System;
using UI.Framework.Core.Properties;

namespace UI.Framework.Core
{
    public interface IView
    {
        string ViewId { get; }
        IViewProperties Properties { set; }
        event Action<IView> CloseEvent;
        void Initialize();
        void Destroy();
    }
}
