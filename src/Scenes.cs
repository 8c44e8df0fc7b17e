/*
 * The game's three scenes, built in code as the engine would load them from scene files, in build
 * order: 0 main menu, 1 game, 2 end menu. The serialized fields are wired as a scene file wires
 * them, and the art is blank, named placeholders. PlayerFactoryMethods and MapData are one asset
 * each, shared by every scene.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    private static PlayerFactoryMethods factories;
    private static MapData mapData;

    /// <summary>
    /// Starts the engine afresh on the main menu. A map saved by the end menu fills the MapData
    /// asset, as the asset's own values would in Unity, so that the game loads that map.
    /// </summary>
    public static void Register(string savedMapJson = null)
    {
        factories = ScriptableObject.CreateInstance<PlayerFactoryMethods>();
        mapData = ScriptableObject.CreateInstance<MapData>();
        if (savedMapJson != null)
        {
            mapData.jsonData = savedMapJson;
            mapData.mapSelected = true;
        }
        SceneManager.Register(MainMenu, Game, EndMenu);
    }

    private static void MainMenu()
    {
        Transform canvas = Ui("Canvas", null);
        Dropdown<DropdownFantomScript>("Fantom", canvas);
        Dropdown<DropdownDetectivesScript>("Detectives", canvas);
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        Button("Hrát", menu.PlayGame, canvas);
        Button("Odejít", menu.QuitGame, canvas);
    }

    private static void Game()
    {
        GameObject camera = new("Main Camera", typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        CameraController cameraController = camera.AddComponent<CameraController>();

        // Prefabs wait under an inactive object, so that only their copies take part in the game.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        GameObject stop = Child("Stop", prefabs);
        GameNodeScript node = stop.AddComponent<GameNodeScript>();
        SpriteRenderer highlighter = Child("Highlighter", stop.transform).AddComponent<SpriteRenderer>();
        highlighter.enabled = false;
        Wire(node, ("ChildSpriteRenderer", Child("Sprite", stop.transform).AddComponent<SpriteRenderer>()), ("HighlighterRenderer", highlighter));
        Child("Label", stop.transform).AddComponent<TextMeshPro>();

        GameObject link = Child("Link", prefabs);
        GameEdgeScript edge = link.AddComponent<GameEdgeScript>();
        Wire(edge, ("ChildLineRenderer", link.AddComponent<LineRenderer>()),
            ("TextureOptions", new[] { Art<Texture2D>("Drožka"), Art<Texture2D>("Taxi"), Art<Texture2D>("Tramvaj") }));

        GameGraphScript graph = new GameObject("GameGraph").AddComponent<GameGraphScript>();
        Wire(graph, ("NodeScript", node), ("EdgeScript", edge), ("MapDataHolder", mapData),
            ("SpriteOptions", new[] { Art<Sprite>("Stop"), Art<Sprite>("Stop Taxi"), Art<Sprite>("Stop Tramvaj"), Art<Sprite>("Stop Taxi Tramvaj") }));

        FigureRendererScript figures = new GameObject("Figures").AddComponent<FigureRendererScript>();
        Wire(figures, ("FantomPrefab", Figure("Fantom", prefabs)), ("FantomSprite", Art<Sprite>("Fantom")),
            ("DetectivePrefab", Figure("Detective", prefabs)), ("DetectiveSprite", Art<Sprite>("Detektiv")));

        Transform canvas = Ui("Canvas", null);
        GameLogicScript logic = new GameObject("GameLogic").AddComponent<GameLogicScript>();
        TextMeshProUGUI turnText = Text("Turn", canvas);

        FantomHistoryManagerScript history = new GameObject("FantomHistory").AddComponent<FantomHistoryManagerScript>();
        Transform historyObject = Ui("History", canvas);
        Transform row = Ui("Row", prefabs);
        Wire(row.gameObject.AddComponent<HistoryItemScript>(), ("turnText", Text("Kolo", row)), ("positionText", Text("Pozice", row)), ("transportText", Text("Doprava", row)));
        Wire(history, ("panel", Ui("HistoryPanel", historyObject).gameObject), ("historyObject", historyObject.gameObject), ("historyItemScript", row.GetComponent<HistoryItemScript>()));
        Button("Historie", history.ButtonClick, canvas);

        // The tickets panel starts open: its script looks for the panel's text at Start.
        ButtonAllTokensScript tokens = new GameObject("AllTokens").AddComponent<ButtonAllTokensScript>();
        Transform tokensPanel = Ui("TokensPanel", canvas);
        Text("Tokens", tokensPanel);
        Wire(tokens, ("logic", logic), ("panel", tokensPanel.gameObject));
        Button("Jízdenky", tokens.ButtonPress, canvas);

        ButtonQuitMenuScript quitMenu = new GameObject("QuitMenu").AddComponent<ButtonQuitMenuScript>();
        Transform quitPanel = Ui("QuitPanel", canvas);
        Button("Pokračovat", quitMenu.MenuQuit, quitPanel);
        Button("Odejít", quitMenu.QuitGame, quitPanel);
        quitPanel.gameObject.SetActive(false);
        Wire(quitMenu, ("panel", quitPanel.gameObject));
        Button("Menu", quitMenu.MenuButtonClick, canvas);

        Button("Drožka", logic.ChangeTransportToCab, canvas);
        Button("Taxi", logic.ChangeTransportToTaxi, canvas);
        Button("Tramvaj", logic.ChangeTransportToTram, canvas);
        Button("Fantom", logic.ChangeFantomVisibility, canvas);

        Transform endPanel = Ui("EndPanel", canvas);
        Text("Winner", endPanel);
        Button("Konec", logic.EndGame, endPanel);
        endPanel.gameObject.SetActive(false);

        Wire(logic, ("GameGraph", graph), ("FantomHistoryManager", history), ("CameraController", cameraController), ("Renderer", figures),
            ("TurnText", turnText), ("endPanel", endPanel.gameObject), ("playerFactoryMethods", factories));
    }

    private static void EndMenu()
    {
        Transform canvas = Ui("Canvas", null);
        EndMenuControllerScript controller = new GameObject("EndMenu").AddComponent<EndMenuControllerScript>();
        Wire(controller, ("MapDataHolder", mapData));
        Button("Menu", controller.BackToMainMenu, canvas);
        Button("Uložit", controller.SerializeMap, canvas);
        Button("Odejít", controller.QuitGame, canvas);
    }

    /// <summary>
    /// A figure: its sprite, and its label in a child.
    /// </summary>
    private static GameObject Figure(string name, Transform parent)
    {
        GameObject figure = Child(name, parent);
        figure.AddComponent<SpriteRenderer>();
        Child("Label", figure.transform).AddComponent<TextMeshPro>();
        return figure;
    }

    private static void Dropdown<T>(string name, Transform parent) where T : Component
    {
        GameObject dropdown = Ui(name, parent).gameObject;
        Wire(dropdown.AddComponent<T>(), ("dropdown", dropdown.AddComponent<TMP_Dropdown>()), ("playerFactoryMethods", factories));
    }

    /// <summary>
    /// A button and its label, which names it on screen.
    /// </summary>
    private static void Button(string label, UnityAction onClick, Transform parent)
    {
        Button button = Ui(label, parent).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        Text("Label", button.transform).text = label;
    }

    private static TextMeshProUGUI Text(string name, Transform parent)
    {
        return Ui(name, parent).gameObject.AddComponent<TextMeshProUGUI>();
    }

    private static Transform Ui(string name, Transform parent)
    {
        GameObject ui = new(name, typeof(RectTransform));
        ui.transform.SetParent(parent);
        return ui.transform;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject child = new(name);
        child.transform.SetParent(parent);
        return child;
    }

    private static T Art<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Sets serialized fields by name, as a scene file does.
    /// </summary>
    private static void Wire(object target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
