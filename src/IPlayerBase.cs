/// <summary>
/// A player on the game's own map and stops.
/// </summary>
public interface IPlayerBase : IPlayerBase<GameGraphScript, GameNodeScript>
{
}
