namespace RemoveScreenProtector
{
	/// <summary>
	/// This state has no finger handling, so it takes no touch input: the protector flies off and the
	/// module completes.
	/// </summary>
	public class ScreenProtectorRemovedState : IScreenProtectorState
	{
		public ScreenProtectorRemovedState(ScreenProtector screenProtector)
		{
			ScreenProtector = screenProtector;
			screenProtector.StartRemoveAnimation();
		}

		public ScreenProtector ScreenProtector { get; }
	}
}
