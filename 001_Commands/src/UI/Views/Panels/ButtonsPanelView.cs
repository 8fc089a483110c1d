/*
 * Panel view exposing a shop button; Zenject injects its presenter through Construct, which stores
 * it as Presenter.
 */
using Zenject;

namespace UI.Views.Panels
{
	public class ButtonsPanelView : Framework.Core.Panels.PanelView
	{
		public UnityEngine.UI.Button ShopButton;

		public override string ViewId => PanelIds.ButtonsPanel;

		[Zenject.Inject]
		private void Construct(Presenters.Panels.ButtonsPanelPresenter presenter)
		{
			Presenter = presenter;
		}
	}
}
