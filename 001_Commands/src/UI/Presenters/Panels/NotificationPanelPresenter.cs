/*
 * Presenter for the notification panel. Init stores the view cast to NotificationPanelView, and
 * throws for any other view type.
 */
using Model.User;
using UI.Framework.Core;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using Zenject;

namespace UI.Presenters.Panels
{
    public class NotificationPanelPresenter : AbstractPresenter
    {
        private NotificationPanelView _view;
        [Inject] private readonly User _user;

        public override void Init(AbstractView view)
        {
            _view = (NotificationPanelView)view;
        }
    }
}
