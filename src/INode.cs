/// <summary>
/// A stop of a map.
/// </summary>
public interface INode
{
}
