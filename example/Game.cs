// Plays Unity's part: builds the scene in code, runs the frames of each command, prints the screen.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    const float frameTime = 0.02f;
    const string usage = "commands: name TEXT | play | continue | press X Y | drag X Y | release | wait S";
    static GameObject[] panels;

    static GameObject child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static Text label(GameObject parent) => child(parent, "Text").AddComponent<Text>();

    static void circle<T>(string name) where T : Player, new()
    {
        GameObject go = new GameObject(name) { tag = typeof(T).Name };
        T player = go.AddComponent<T>();
        player.playerNameText = child(go, "Name").AddComponent<TextMeshPro>();
        player.scoreAnimText = child(go, "Score anim").AddComponent<TextMeshPro>();
        player.outerCircleGo = child(go, "Outer circle");
        player.outerCircleGo.AddComponent<MeshRenderer>();
        // A circle at scale 150 is 1.5 units across.
        player.circle = go.AddComponent<Collider>();
        player.circle.size = new Vector3(0.01f, 1, 0.01f);
        GameManager.instance.players.Add(player);
    }

    public static void Build()
    {
        Engine.Clear();
        UIManager ui = new GameObject("UI").AddComponent<UIManager>();
        ui.mainMenuPanel = child(null, "Main menu");
        ui.beforeStartPanel = child(null, "Countdown", false);
        ui.inGameMenuPanel = child(null, "In game", false);
        ui.timeoutPanel = child(null, "Table", false);
        panels = new[] { ui.mainMenuPanel, ui.beforeStartPanel, ui.inGameMenuPanel, ui.timeoutPanel };
        ui.remainingSecondsText = label(ui.beforeStartPanel);
        ui.sessionRemainingTimeText = label(ui.inGameMenuPanel);
        ui.sessionKillCountText = label(ui.inGameMenuPanel);
        ui.scoretext = label(ui.inGameMenuPanel);
        ui.lastSecondsShowImage = child(ui.inGameMenuPanel, "Last seconds", false);
        ui.lastSecondsText = label(ui.lastSecondsShowImage);
        foreach (int row in Enumerable.Range(1, 7))
        {
            typeof(UIManager).GetField("timeoutPanel_" + row + "_name").SetValue(ui, label(ui.timeoutPanel));
            typeof(UIManager).GetField("timeoutPanel_" + row + "_score").SetValue(ui, label(ui.timeoutPanel));
        }

        new GameObject("Game").AddComponent<GameManager>();
        MaterialManager materials = new GameObject("Materials").AddComponent<MaterialManager>();
        materials.materialList.AddRange(new[] { new Material(), new Material() });
        InputField nameField = child(ui.mainMenuPanel, "Name field").AddComponent<InputField>();
        nameField.text = "You";
        new GameObject("Name").AddComponent<nameScript>().nameInputField = nameField;
        new GameObject("Ads").AddComponent<AdManager>();
        new GameObject("Push").AddComponent<OneSignalManager>();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        circle<Player>("Player");
        foreach (string name in new[] { "Ava", "Bo", "Cy", "Dee", "Eli", "Fay" })
        {
            circle<AIPlayer>(name);
        }
        for (int i = 0; i < 10; i++)
        {
            GameObject pickup = new GameObject("Pickup");
            pickup.AddComponent<Pickup>();
            pickup.AddComponent<Collider>().size = new Vector3(0.5f, 1, 0.5f);
            pickup.transform.position = GameManager.instance.getRandomPosition();
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "name":
                    nameScript.instance.nameInputField.text = string.Join(" ", words.Skip(1));
                    GameManager.instance.players[0].nameUpdated();
                    break;
                // A button works only while its panel is up.
                case "play" when UIManager.instance.mainMenuPanel.activeInHierarchy:
                    UIManager.instance.startGame();
                    break;
                case "continue" when UIManager.instance.timeoutPanel.activeInHierarchy:
                    UIManager.instance.continueButtonClicked();
                    break;
                case "play":
                case "continue":
                    break;
                case "press":
                case "drag":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Input.held = true;
                    break;
                case "release":
                    Input.held = false;
                    break;
                case "wait":
                    frames = (int)Math.Round(float.Parse(words[1]) / frameTime);
                    break;
                default:
                    Console.WriteLine(usage);
                    return;
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
        {
            Console.WriteLine(usage);
            return;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(frameTime);
        }
    }

    static GameObject root(GameObject go) => go.transform.parent == null ? go : root(go.transform.parent.gameObject);

    static void Print()
    {
        foreach (GameObject panel in panels.Where(p => p.activeInHierarchy))
        {
            var texts = Engine.objects.Where(o => o.activeInHierarchy && root(o) == panel).Select(o => o.GetComponent<Text>()?.text);
            Console.WriteLine(panel.name + ": " + string.Join(" | ", texts.Where(t => !string.IsNullOrEmpty(t))));
        }
        foreach (Player p in GameManager.instance.players)
        {
            Console.WriteLine("{0} {1} score {2} at {3} size {4}", p.playerNameText.text, p.scoreAnimText.text, p.score, p.transform.position, p.transform.localScale.x);
        }
        Console.WriteLine("Pickups at " + string.Join(" ", Engine.objects.Where(o => o.GetComponent<Pickup>() != null).Select(o => o.transform.position)));
    }

    public static void Main()
    {
        Build();
        Engine.Frame(frameTime);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Print();
        }
    }
}
