/// <summary>
/// Takes the game's messages: per-turn entries with their turn number, errors and information.
/// </summary>
public interface IGameLogger
{
    void LogTurn(int turn, string msg);
    void LogError(string msg);
    void LogInfo(string msg);
}
