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
        base.Awake();
        CreateInteractionArray();
    }

    /// <summary>The whole wire is the part a tap cuts.</summary>
    private void CreateInteractionArray()
    {
        SetInteractionArray(new[] { normalVersionMesh });
    }

    public override void Demine()
    {
        CutWire();
    }

    protected override void Interact(GameObject interactObject)
    {
        // The release of a tap interacts with no object; only the wire itself is cut.
        if (interactObject == normalVersionMesh && !completed)
            CutWire();
    }

    public Color GetColor()
    {
        return color;
    }

    /// <summary>Swaps the whole wire for its cut version and completes the module.</summary>
    public void CutWire()
    {
        if (completed)
            return;
        normalVersionMesh.SetActive(false);
        cutVersionMesh.SetActive(true);
        PlayAudioUse();
        CompletedModule();
    }

    public override void ResetModule()
    {
        base.ResetModule();
        normalVersionMesh.SetActive(true);
        cutVersionMesh.SetActive(false);
        completed = false;
    }
}
