using UnityEngine;

namespace CylinderLocks
{
    /// <summary>A cylinder lock: its numbers show from the start, each tap on the cylinder turns it to the next one, and it opens on its code.</summary>
    public class CylinderLock : ModuleClass
    {
        [SerializeField] private NumberGenerator m_numberGenerator;
        [SerializeField] private Vector2Int m_numberBounds;
        [SerializeField] private float m_rotationAngle;
        [SerializeField] private float m_numberMultipleScale;
        [SerializeField] private Color m_numberColor;
        [SerializeField] private int m_code;

        public override ModuleType ModuleType => ModuleType.CylinderLocks;

        protected override void Awake()
        {
            base.Awake();
            InteractionArray = new[] { m_numberGenerator.name };
        }

        protected override void Start()
        {
            m_numberGenerator.Init(m_numberBounds, m_rotationAngle, m_numberMultipleScale, m_numberColor);
        }

        protected override void Interact(GameObject interactObject)
        {
            m_numberGenerator.Next();
            if (m_numberGenerator.CurrentNumber == m_code)
                OnModuleSuccess();
        }
    }
}
