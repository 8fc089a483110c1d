using UnityEngine;
using RaldeRa.Gifts;
using Zenject;

namespace Installers
{
	/// <summary>
	/// Binds the gifts' resources, each gift getter that stands on the installer's object, by its own type,
	/// and the item showers of the gift window and the wheel (the tools' 3D preview, from the tools' configs, and the room items' one).
	/// </summary>
	public class GiftsInstaller : MonoInstaller
	{
		[SerializeField]
		private GiftsResources m_GiftsResources;

		[SerializeField]
		private ModuleInstruments m_ModuleInstruments;

		public override void InstallBindings()
		{
			Container.Bind<GiftsResources>().FromInstance(m_GiftsResources);
			foreach (GetGift getGift in GetComponents<GetGift>())
				Container.Bind(getGift.GetType()).FromInstance(getGift);
			Container.Bind<ModuleInstruments>().FromInstance(m_ModuleInstruments);
			Container.Bind<GiftsManager.IOverrideItemShower>().To<ToolPreview>().AsSingle();
			Container.Bind<GiftsManager.IOverrideItemShower>().To<RoomItemPreview>().AsSingle();
		}
	}
}
