using UnityEngine;
using Zenject;

namespace Installers
{
	/// <summary>
	/// Binds the gifts' resources and each gift getter that stands on the installer's object, by its own type.
	/// </summary>
	public class GiftsInstaller : MonoInstaller
	{
		[SerializeField]
		private GiftsResources m_GiftsResources;

		public override void InstallBindings()
		{
			Container.Bind<GiftsResources>().FromInstance(m_GiftsResources);
			foreach (GetGift getGift in GetComponents<GetGift>())
				Container.Bind(getGift.GetType()).FromInstance(getGift);
		}
	}
}
