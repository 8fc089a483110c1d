using UnityEngine;
using Zenject;

namespace RemoveScreenProtector
{
	/// <summary>
	/// This state has no finger handling, so it takes no touch input.
	/// </summary>
	public class ScreenProtectorRemovedState : IScreenProtectorState
	{
		public ScreenProtector ScreenProtector { get; }
	}
}
