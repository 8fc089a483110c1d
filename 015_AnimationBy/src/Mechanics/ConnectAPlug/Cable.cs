/*
 * Marks a chip as a cable module, keeps a Parent transform and looks up its show settings in the
 * scene.
 */
namespace Mechanics.ConnectAPlug
{
    public class Cable : InsertChip.Chip
    {
        public override ModuleType ModuleType => ModuleType.Cable;
        public UnityEngine.Transform Parent { get; set; }
        
        protected override InsertChip.ChipShowState GetShowState() => UnityEngine.Object.FindObjectOfType<CableShowSettings>();
    }
}
