/// <summary>
/// A player of the fantom's side.
/// </summary>
public interface IFantom : IPlayerBase
{
}
