/*
 * Runs one match between a fantom player and five detectives on the loaded graph. Start loads the
 * config into the graph, this class and the camera, creates the logger and stats tracker, and
 * wires node clicks. StartGame then builds the graph, token counts, players and turn order before
 * entering GameLoop. Each pass of the loop asks the player at index for a move, validates it
 * against positions and tickets, and substitutes a random move for a failing AI. It then updates
 * opponents, tickets and position on a worker task while the sprites move. index and TurnCounter
 * are read throughout to pick whose tokens and position apply and when the fantom shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameLogicScript : MonoBehaviour
{
    /// <summary>
    /// Turns on which the fantom's position is revealed; this default set is replaced from config
    /// in LoadConfig.
    /// </summary>
    private HashSet<int> FantomVisibleTurns = new() { 5, 12, 17, 22 };
    /// <summary>
    /// Default turn limit, overwritten by LoadConfig.
    /// </summary>
    private int numberOfTurns = 24;
    [SerializeField] private GameGraphScript GameGraph;
    [SerializeField] private FantomHistoryManagerScript FantomHistoryManager;
    [SerializeField] private CameraController CameraController;
    [SerializeField] private FigureRendererScript Renderer;
    [SerializeField] private TextMeshProUGUI TurnText;
    [SerializeField] private GameObject endPanel;

    private IFantom FantomPlayer;
    private IDetectives DetectivesPlayer;
    /// <summary>
    /// Live ticket counts, copied from the full templates in PrepareTokens; DetectivesTokens holds
    /// one dictionary per detective, indexed like DetectivesPosition.
    /// </summary>
    public Dictionary<Transport, int> FantomTokens { get; private set; }
    public List<Dictionary<Transport, int>> DetectivesTokens { get; private set; }
    private Transport SelectedTransport = Transport.Cab;
    /// <summary>
    /// Config ticket templates; only copies are handed to players and live counts, so the templates
    /// themselves stay as loaded.
    /// </summary>
    private Dictionary<Transport, int> fantomFullTokens;
    private int FantomPosition;
    private Dictionary<Transport, int> detectiveFullTokens;
    private List<int> DetectivesPosition;
    /// <summary>
    /// Position of whoever moves now: the fantom when index is the last turnOrder slot, otherwise
    /// the detective at index.
    /// </summary>
    private int CurrentPosition
    {
        get
        {
            return IsFantomTurn() ? FantomPosition : DetectivesPosition[IndexForDetectives];
        }
        set
        {
            if (IsFantomTurn())
                FantomPosition = value;
            else
                DetectivesPosition[IndexForDetectives] = value;
        }
    }
    /// <summary>
    /// Ticket counts of whoever moves now, chosen the same way as CurrentPosition.
    /// </summary>
    private Dictionary<Transport, int> CurrentTransport
    {
        get => IsFantomTurn() ? FantomTokens : DetectivesTokens[IndexForDetectives];
    }

    HashSet<int> detectivesHashBackingField;
    /// <summary>
    /// Set on the first ticket spent; read by WereTokensUpdated.
    /// </summary>
    private bool TokensWereUpdated = false;
    private int aiDelay;
    private int animationSpeed;

    /// <summary>
    /// Position value 0 marks a player not yet placed; a move from it is a placement on any free
    /// stop.
    /// </summary>
    private readonly int invalidPosition = 0;
    private bool fantomWon = false;
    private bool logTurns = false;

    /// <summary>
    /// Raised when play passes to the fantom, so detectives move first in turn 0 and the fantom's
    /// first move falls in turn 1.
    /// </summary>
    private int TurnCounter = 0;
    /// <summary>
    /// Five detective slots followed by the fantom; index selects the mover.
    /// </summary>
    List<IPlayerBase> turnOrder;
    private int index = 0;
    private IGameLogger logger;

    private StatsTracker statsTracker;

    private int IndexForDetectives
    {
        get => index;
    }

    [SerializeField]
    private PlayerFactoryMethods playerFactoryMethods;

    public void SetDetectivePlayer()
    {
        DetectivesPlayer = playerFactoryMethods.DetectivesFactoryMethod(GameGraph);
    }

    public void SetFantomPlayer()
    {
        FantomPlayer = playerFactoryMethods.FantomFactoryMethod(GameGraph);
    }

    /// <summary>
    /// loads config, creates logger and statstracker, binds delegate
    /// </summary>
    private void Start()
    {
        // LoadConfig must run before the logger choice and StartGame, since it sets logTurns and
        // the ticket templates they read.
        Config config = Config.LoadConfigOrBasic(FilePathManager.GetPath() + "/Config/config.json");

        GameGraph.LoadConfig(config.graph);
        LoadConfig(config.game);
        CameraController.LoadConfig(config.camera);

        if (logTurns)
            logger = new FileLogger(FilePathManager.GetPath() + $"/Logs/log{DateTime.Now:yyyyMMdd_HHmmss}.txt");
        else
            logger = new EmptyLogger();

        statsTracker = new StatsTracker(FilePathManager.GetPath() + "/Stats/stats.json");
        statsTracker.LoadStats();
        
        // Clicks on nodes go to NodeClicked, which forwards them only to a real player whose side
        // is moving.
        GameGraph.LogicNodeClickCaller = NodeClicked;
        GameGraph.SetCam();
        StartGame();
    }

    /// <summary>
    /// Generates the graph, prepares the players, renderer, turnorder
    /// </summary>
    public async void StartGame()
    {
        // The graph must exist before it is saved and rendered below.
        await GameGraph.GenerateGraph();

        //saving the json data is moved backwards, to allow graph loading to nodes
        Task saving = Task.Run(() => { GameGraph.SaveGraph(); });
        await Task.WhenAll(saving);

        // Tokens, positions, players and turn order are built on a worker thread while the history
        // panel, renderer and graph are set up here; both finish before the camera is fitted and
        // the loop starts.
        Task preparing = Task.Run(() =>
        {
            PrepareTokens();
            TurnCounter = 0;
            FantomPosition = invalidPosition;
            // Five detective slots, all unplaced, so each detective's first move is a placement.
            DetectivesPosition = new List<int>() { invalidPosition, invalidPosition, invalidPosition, invalidPosition, invalidPosition };

            SetDetectivePlayer();
            // Each player gets its own copies, so its bookkeeping cannot change the counts kept
            // here.
            DetectivesPlayer.SetTransports(new Dictionary<Transport, int>(detectiveFullTokens));
            DetectivesPlayer.SetOpponentTransports(new Dictionary<Transport, int>(fantomFullTokens));
            SetFantomPlayer();
            FantomPlayer.SetTransports(new Dictionary<Transport, int>(fantomFullTokens));
            FantomPlayer.SetOpponentTransports(new Dictionary<Transport, int>(detectiveFullTokens));

            PrepareTurnOrder();
        });

        FantomHistoryManager.PrepareTurns(FantomVisibleTurns, numberOfTurns);

        Renderer.PrepareFantom();
        Renderer.SetNumberOfDetectives(5); // Game always plays with 5 detectives

        GameGraph.RenderGraph();
        await Task.WhenAll(saving, preparing);
        CameraController.SetCameraPositionAndSize();
        GameLoop();
    }

    public void ChangeFantomVisibility()
    {
        Renderer.SwapVisibilityFantom();
    }

    public bool WereTokensUpdated()
    {
        return TokensWereUpdated;
    }

    private void PrepareTurnOrder()
    {
        turnOrder = new List<IPlayerBase>()
        {
            DetectivesPlayer,
            DetectivesPlayer,
            DetectivesPlayer,
            DetectivesPlayer,
            DetectivesPlayer,
            FantomPlayer
        };
    }

    private void PrepareTokens()
    {
        FantomTokens = new Dictionary<Transport, int>(fantomFullTokens);
        DetectivesTokens = new List<Dictionary<Transport, int>>();

        for (int i = 0; i < 5; i++)
        {
            DetectivesTokens.Add(new Dictionary<Transport, int>(detectiveFullTokens));
        }
    }

    private void LoadConfig(Config.GameConfig config)
    {
        FantomVisibleTurns = config.fantomVisibleTurns.ToHashSet();

        fantomFullTokens = new Dictionary<Transport, int>();

        foreach (var e in config.fantomTokens)
        {
            fantomFullTokens.Add((Transport)e.Key, e.Value);
        }

        detectiveFullTokens = new Dictionary<Transport, int>();

        foreach (var e in config.detectiveTokens)
        {
            detectiveFullTokens.Add((Transport)e.Key, e.Value);
        }

        aiDelay = config.aiDelays;
        animationSpeed = config.animationSpeed;
        numberOfTurns = config.numberOfTurns;
        logTurns = config.log;
        Debug.Log($"aidelay: {aiDelay}");
    }

    private bool IsFantomTurn()
    {
        // With six entries the fantom's slot is index 5.
        return index == turnOrder.Count - 1;
    }

    private bool PlayerIsReal(IPlayerBase player)
    {
        return player is RealBase;
    }

    private HashSet<int> GetDetectivesHash()
    {
        // Every move drops the cache; it is also rebuilt whenever any token update has happened,
        // which after the first ticket spent is every call, since the flag is never reset here.
        if (detectivesHashBackingField == null || TokensWereUpdated)
        {
            detectivesHashBackingField = new HashSet<int>(DetectivesPosition);
        }
        return detectivesHashBackingField;
    }

    private async void GameLoop()
    {
        int maxTries = 1;
        int curr = 0;
        Debug.Log("Game Loop starts now");

        while (true)
        {
            //get the current player, their move and wait for it together with a delay if they are AI
            UpdateTurnText();
            IPlayerBase currentPlayer = turnOrder[index];

            Task delay;
            if (PlayerIsReal(currentPlayer))
            {
                RenderRealPlayerTurn(currentPlayer);
                delay = Task.CompletedTask;
            }
            else
                delay = Task.Delay(aiDelay);

            // A player who cannot move is not asked; it gets a stay-in-place Move at its current
            // position.
            bool currentPlayerCanPlay = CanCurrentPlayerMove();
            Task<Move> moveTask = currentPlayerCanPlay ? currentPlayer.GetMoveAsync() : Task.FromResult(new Move(CurrentPosition));

            await Task.WhenAll(moveTask, delay);

            Move move = moveTask.Result;
            //If it is a real player and they could play, we need to set it on our end, because the real players do not know the selected transport
            if (PlayerIsReal(currentPlayer) && currentPlayerCanPlay)
                move.Tr = SelectedTransport;

            //When the player can have trouble figuring out fantom's move we substitute their move for a random one
            int lastPosForLogger = CurrentPosition;
            // Worked case: maxTries is 1, so for an AI ++curr makes curr 1, the retry test fails
            // and a random move replaces the bad one on the first failure; a real player gets
            // PlayIsNotOK and the loop repeats with the same index.
            if (currentPlayerCanPlay && !CheckCorrectness(CurrentPosition, move, GetDetectivesHash()))
            {
                if (++curr < maxTries || PlayerIsReal(currentPlayer))
                {
                    currentPlayer.PlayIsNotOK(move);
                    continue;
                }

                Debug.Log((IsFantomTurn() ? "Fantom wtf move: " : $"Detective {index+1} wtf move: ") + $"{move.Tr}, {CurrentPosition}->{move.NewPosition}");

                move = await ChooseRandomMoveForAI();
            }
            // Reset so the next player starts with no failures counted.
            curr = 0;

            //when the move is ok the player should know
            currentPlayer.PlayIsOK(move);

            //update our knowledge of the players
            Task updating = Task.Run(() =>
            {
                // These run before UpdateIndex, so CurrentPosition, the current tokens and
                // TurnCounter still refer to the player who just moved; UpdatePosition also drops
                // the detective position cache.
                UpdateOpponentPositions(currentPlayer, move);
                UpdateTransports(move.Tr);
                UpdatePosition(move);
            });

            //change the visuals
            RemoveAllHighlights();
            // Sprite movement runs on the main thread while the bookkeeping task works.
            MoveSprite(currentPlayer, GameGraph.GetNodeByID(move.NewPosition).Position);

            // Only fantom moves are written to the history panel.
            if (IsFantomTurn())
                FantomHistoryManager.UpdateTurn(TurnCounter, move.Tr, move.NewPosition);

            logger.LogTurn(TurnCounter, IsFantomTurn() ? $"Fantom moved {lastPosForLogger}->{move.NewPosition} using {move.Tr}" : $"Detective {index+1} moved {lastPosForLogger}->{move.NewPosition} using {move.Tr}");

            // Bookkeeping must finish before index advances, because it reads the mover through
            // index.
            await updating;
            UpdateIndex();

            // Checked right after each move, so a catch ends the game on the move that made it.
            if (IsGameOver())
            {
                EndGameButtonVisible();
                break;
            }
        }
    }

    /// <summary>
    /// Picks a random move for current AI, if possible, still disallows tie
    /// </summary>
    private async Task<Move> ChooseRandomMoveForAI()
    {
        // An unplaced player has no stop to move from: it starts on a random free stop.
        if (CurrentPosition == invalidPosition)
        {
            // Candidates are all node IDs not occupied by a detective.
            List<int> freeStops = GameGraph.Nodes.Select(node => node.ID).Except(GetDetectivesHash()).ToList();
            return new Move(freeStops[UnityEngine.Random.Range(0, freeStops.Count)]);
        }

        var currNode = GameGraph.GetNodeByID(CurrentPosition);
        // Transports with tickets left that also serve this stop; e.g. tickets Cab 3, Taxi 0, Tram
        // 2 at a Cab/Taxi stop give [Cab].
        var possibleTransports = await Task.Run(() => CurrentTransport
                .Where(pair => pair.Value > 0 && currNode.Transports.Contains(pair.Key))
                .Select(pair => pair.Key)
                .ToList());
        // Shuffled, then popped from the end, so transports are tried in random order.
        possibleTransports.Shuffle();

        HashSet<int> taken = GetDetectivesHash();

        Transport? tr = null;
        List<int> possibleMoves = null;
        // The first transport with an unoccupied destination wins; a transport whose destinations
        // are all taken is dropped and the next one tried.
        while (tr == null && possibleTransports.Count > 0)
        {
            tr = possibleTransports[possibleTransports.Count - 1];
            possibleTransports.RemoveAt(possibleTransports.Count - 1);

            possibleMoves = await Task.Run(() => currNode.AllConnectedToTransport(tr.Value)
                .Where(move => !taken.Contains(move.ID)).Select(move => move.ID).ToList());

            if (possibleMoves.Count > 0)
                break;

            tr = null;
        }

        // No transport reaches a free stop, so the player stays where it is.
        if (possibleMoves is null || possibleMoves.Count == 0)
            return new Move(CurrentPosition);

        return new Move(possibleMoves[UnityEngine.Random.Range(0, possibleMoves.Count)], tr.Value);
    }

    /// <summary>
    /// Updates the indexes for the current player and if fantom played, the turn counter
    /// </summary>
    private void UpdateIndex()
    {
        // Example: after detective 5 (index 4), index becomes 5, the fantom's slot, and
        // TurnCounter rises; after the fantom it wraps to 0.
        index = (index + 1) % turnOrder.Count;
        if (IsFantomTurn())
            TurnCounter++;
    }

    /// <summary>
    /// Chceks, if the current player can move
    /// </summary>
    private bool CanCurrentPlayerMove()
    {
        // An unplaced player can always be placed.
        if (CurrentPosition == invalidPosition)
            return true;

        // Zero tickets across the transports this stop serves leaves no move at all.
        if (NoTokensLeft(CurrentTransport, GameGraph.GetNodeByID(CurrentPosition).Transports))
            return false;

        // Otherwise a move exists only if some neighbour reached by a transport with tickets left
        // is free of detectives.
        HashSet<Transport> availableTransports = CurrentTransport.Where(pair => pair.Value > 0).Select(pair => pair.Key).ToHashSet();
        IEnumerable<int> possibleMoves = GameGraph.GetNodeByID(CurrentPosition)
                                                  .AllConnectedToUsingTransports(availableTransports)
                                                  .Select(node => node.ID);

        HashSet<int> taken = GetDetectivesHash();
        foreach (var node in possibleMoves)
        {
            if (!taken.Contains(node))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Moves the sprite of current player
    /// </summary>
    private void MoveSprite(IPlayerBase player, Vector2 pos)
    {
        // Detective sprites are picked by index, which still points at the mover because
        // UpdateIndex runs later.
        if (player is IFantom)
        {
            Renderer.MoveFantom(pos, animationSpeed);
            return;
        }

        Renderer.MoveDetective(IndexForDetectives, pos, animationSpeed);
    }

    private void UpdatePosition(Move move)
    {
        CurrentPosition = move.NewPosition;
        // The position changed, so the cached detective set is rebuilt on next use.
        detectivesHashBackingField = null;
    }

    private void UpdateOpponentPositions(IPlayerBase player, Move move)
    {
        // Detectives get the fantom's full move only on visible turns and otherwise just its
        // transport; detective moves reach the fantom whole.
        if (player is IFantom)
        {
            if (FantomVisibleTurns.Contains(TurnCounter)) // if turn is revealed, pass position
            {
                DetectivesPlayer.OpponentMove(move);
                logger.LogInfo($"Fantom visible: {move.NewPosition}");
            }
            else // if turn is hidden, pass the transport
            {
                DetectivesPlayer.OpponentMove(new Move(move.Tr));
            }
        }
        else
        {
            FantomPlayer.OpponentMove(move);
        }
    }

    /// <summary>
    /// Checks, if the game is over by checking if fantom is at the same node as any detective or the turn limit was exceeded
    /// </summary>
    private bool IsGameOver()
    {
        // An unplaced fantom (0) cannot be caught, so the placement round never counts as a catch.
        bool detectivesWin = FantomPosition != invalidPosition && GetDetectivesHash().Contains(FantomPosition);
        // The fantom wins only once TurnCounter goes past numberOfTurns, with 24 turns that is
        // turn 25, and only when it was not caught on that move.
        fantomWon = !detectivesWin && TurnCounter > numberOfTurns;
        if (detectivesWin || fantomWon)
            return true;
        return false;
    }

    /// <summary>
    /// For render, depending on the turn, the fantom picture should be hidden or shown, and the hightlighter for node's connections should be used
    /// </summary>
    private void RenderRealPlayerTurn(IPlayerBase player)
    {
        // A real fantom sees itself on its own turns; on other turns the fantom is shown only when
        // this turn is a visible one.
        if (player is IFantom || FantomVisibleTurns.Contains(TurnCounter))
            Renderer.ShowFantom();

        else if (!FantomVisibleTurns.Contains(TurnCounter))
            Renderer.HideFantom();

        // Reapplying the current selection redraws the highlights for the new mover's position.
        ChangeSelectedTransport(SelectedTransport);
    }

    /// <summary>
    /// Makes the End game visible with the winner info
    /// </summary>
    private void EndGameButtonVisible()
    {
        string message = "Game over, " + (fantomWon ? "Fantom wins" : "Detectives win");
        logger.LogInfo(message);

        endPanel.SetActive(true);
        // Every text under the panel except the one reading "Konec" gets the winner message.
        foreach (var text in endPanel.GetComponentsInChildren<TextMeshProUGUI>().Where(x => x.text != "Konec"))
        {
            text.text = fantomWon ? "Fantom vyhrál!" : "Detektivové vyhráli!";
        }

        // Stats are keyed by the player implementation class names, with the winner and the number
        // of turns reached.
        statsTracker.UpdateStats(FantomPlayer.GetType().Name, DetectivesPlayer.GetType().Name, fantomWon, TurnCounter);
        statsTracker.SaveStats();
    }

    public void EndGame()
    {
        // Moves on to the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void UpdateTurnText()
    {
        string player;
        string turnInfo = "";
        if (IsFantomTurn())
            player = "Fantom";
        else
            player = $"Detektiv {index + 1}";

        // Adds the reveal note on turns listed as visible.
        if (FantomVisibleTurns.Contains(TurnCounter))
            turnInfo = ", Fantom se ukáže";

        TurnText.text = $"Kolo: {TurnCounter}{turnInfo}\nHraje: {player}";
    }

    /// <summary>
    /// Checks, if the submitted move could be made by the current player
    /// </summary>
    private bool CheckCorrectness(int from, Move move, HashSet<int> taken = null)
    {
        // IDs outside 0..Nodes.Count are rejected before any node lookup.
        if (move.NewPosition < 0 || move.NewPosition > GameGraph.Nodes.Count)
            return false;

        // Placement: any stop not in taken is allowed, and with no taken set every in-range stop
        // passes.
        if (CurrentPosition == invalidPosition)
            if (taken is null || !taken.Contains(move.NewPosition))
                return true;
            else
                return false;

        GameNodeScript currNode = GameGraph.GetNodeByID(from);

        Dictionary<Transport, int> tokens;
        if (IsFantomTurn())
            tokens = FantomTokens;
        else
            tokens = DetectivesTokens[IndexForDetectives];

        // Staying put with no transport is legal only when the player holds no tickets for the
        // transports this stop serves.
        if (move.Tr == Transport.Nothing && from == move.NewPosition && NoTokensLeft(tokens, currNode.Transports))
            return true;

        // A destination occupied by a detective is refused.
        if (taken is not null && taken.Contains(move.NewPosition))
            return false;

        // Finally the edge must exist for that transport and the player must hold at least one
        // ticket for it.
        if (currNode.ConnectedTo(move.Tr, move.NewPosition) && tokens[move.Tr] > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Checks, if there are any tokens left in given tokens
    /// </summary>
    private bool NoTokensLeft(Dictionary<Transport, int> tokens, HashSet<Transport> transports)
    {
        // Counts tickets only for transports the stop serves, skipping keys missing from tokens;
        // e.g. a Cab/Tram stop with Cab 0, Tram 0, Taxi 4 sums to 0, so true.
        int noTokens = 0;
        foreach (var tr in transports)
        {
            if (tokens.ContainsKey(tr))
                noTokens += tokens[tr];
        }

        return noTokens == 0;
    }

    /// <summary>
    /// Updates current transport tokens
    /// </summary>
    private void UpdateTransports(Transport tr, int num = -1)
    {
        // A stay move spends nothing.
        if (tr == Transport.Nothing)
            return;

        if (IsFantomTurn())
        {
            // With the default num of -1 the fantom's count drops by one.
            FantomTokens[tr] += num;
        }
        else
        {
            // A detective's spent ticket passes to the fantom: its own count drops by one and
            // FantomTokens[tr] -= -1 raises the fantom's by one.
            DetectivesTokens[IndexForDetectives][tr] += num;
            FantomTokens[tr] -= num;
        }

        TokensWereUpdated = true;
    }

    private void RemoveAllHighlights()
    {
        foreach (var node in GameGraph.Nodes)
        {
            node.HighlighterChange(false);
        }
    }

    private void ChangeHighlighterForNode(int ID, Transport tr, bool state)
    {
        GameNodeScript currNode = GameGraph.GetNodeByID(ID);

        // No highlight when the mover has no tickets for this transport.
        if (CurrentTransport[tr] == 0)
            return;

        foreach (var node in currNode.AllConnectedToTransport(tr))
        {
            node.HighlighterChange(state);
        }
    }

    private void ChangeSelectedTransport(Transport tr)
    {
        // Old highlights are cleared first so only the new transport's stops stay lit.
        RemoveAllHighlights();
        SelectedTransport = tr;

        // Highlights appear only for a real, already placed player on the side now moving; AI
        // turns show none.
        if (IsFantomTurn() && PlayerIsReal(FantomPlayer) && CurrentPosition != invalidPosition)
        {
            ChangeHighlighterForNode(CurrentPosition, tr, true);
        }
        else if (!IsFantomTurn() && PlayerIsReal(DetectivesPlayer) && CurrentPosition != invalidPosition)
        {
            ChangeHighlighterForNode(CurrentPosition, tr, true);
        }
    }

    #region Buttons


    public void ChangeTransportToCab()
    {
        ChangeSelectedTransport(Transport.Cab);
    }

    public void ChangeTransportToTaxi()
    {
        ChangeSelectedTransport(Transport.Taxi);
    }

    public void ChangeTransportToTram()
    {
        ChangeSelectedTransport(Transport.Tram);
    }

    /// <summary>
    /// Clicks reach only a real player on the side whose turn it is; otherwise they are ignored.
    /// </summary>
    private void NodeClicked(int id)
    {
        if (IsFantomTurn()
            && FantomPlayer is RealBase realBaseFantom)
        {
            realBaseFantom.NodeClicked(id);
        }
        else if (!IsFantomTurn()
            && DetectivesPlayer is RealBase realBaseDetectives)
        {
            realBaseDetectives.NodeClicked(id);
        }
    }

    #endregion
}
