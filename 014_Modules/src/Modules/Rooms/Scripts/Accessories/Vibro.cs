namespace UI.Scripts.SceneAccessories.Vibro
{
    /// <summary>
    /// The haptics setting the rooms play with: a device service, kept as state.
    /// </summary>
    public static class Vibro
    {
        public const float StandartTimeScale = 1f;

        public static bool IsOn { get; private set; }

        public static float TimeScale { get; private set; } = StandartTimeScale;

        public static void TurnOnStandart()
        {
            IsOn = true;
            TimeScale = StandartTimeScale;
        }

        public static void TimeScaleChange(float timeScale)
        {
            TimeScale = timeScale;
        }

        public static void Reset()
        {
            TimeScale = StandartTimeScale;
        }
    }
}
