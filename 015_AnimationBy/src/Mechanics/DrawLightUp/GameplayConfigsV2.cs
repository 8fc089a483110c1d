using UnityEngine;

namespace Module
{
    /// <summary>
    /// The gameplay settings asset (Resources/GameplayConfigsV2): what the drawn wires are stopped by.
    /// </summary>
    public class GameplayConfigsV2 : ScriptableObject
    {
        [System.Serializable]
        public struct WireDrawingSettings
        {
            /// <summary>The layers a drawn wire may not pass through.</summary>
            public LayerMask Mask;
        }

        private static GameplayConfigsV2 s_instance;

        public static GameplayConfigsV2 instance => s_instance != null ? s_instance : s_instance = Resources.Load<GameplayConfigsV2>(nameof(GameplayConfigsV2));

        public WireDrawingSettings DrawingSettings;
    }
}
