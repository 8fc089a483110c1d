/// <summary>
/// Item type whose text form is its Id alone.
/// </summary>
public class ToolsItem : Model.Item.Item
{
	public override string ToString()
	{
		return Id;
	}
}
