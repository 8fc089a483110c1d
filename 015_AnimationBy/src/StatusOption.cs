/// <summary>
/// How a tool is given: only tools with levels get the 3D preview of a gift (ToolPreview).
/// </summary>
public enum StatusOption
{
    none,
    withLevels
}
