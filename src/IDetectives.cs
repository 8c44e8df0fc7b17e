/// <summary>
/// A player of the detectives' side, moving all five detectives in turn.
/// </summary>
public interface IDetectives : IPlayerBase
{
}
