using UnityEngine;

public class WireScript : ModuleClass
{
    [SerializeField]
    private GameObject normalVersionMesh;

    [SerializeField]
    private GameObject cutVersionMesh;

    public Color color;

    /// <summary>
    /// Held as text alongside the Color value; nothing here derives one from the other.
    /// </summary>
    public string colorName;

    /// <summary>
    /// Reports the enum's default value, the member whose underlying value is zero.
    /// </summary>
    public override ModuleType ModuleType => default(ModuleType);

    protected override void Awake()
    {
    }

    private void CreateInteractionArray()
    {
    }

    public override void Demine()
    {
    }

    protected override void Interact(GameObject interactObject)
    {
    }

    public Color GetColor()
    {
        return default(Color);
    }

    public void CutWire()
    {
    }

    public override void ResetModule()
    {
    }
}
