using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Makes the stops of a map, either new ones or from saved data.
/// </summary>
public interface IGraphGenerator
{
    void LoadConfig(Config.GraphConfig config);
    Task<List<GameNodeScript>> GenerateNodesAsync();
    Task<List<GameNodeScript>> GenerateNodesFromExistingAsync(List<NodeDataHolder> nodes);
}
