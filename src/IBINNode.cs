/// <summary>
/// Marks a saved data node.
/// </summary>
public interface IBINNode
{
}
