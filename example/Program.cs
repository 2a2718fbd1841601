// The host's part, which Unity plays for the scripts: it builds the two scenes, reads typed commands,
// runs frames and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Commands = "Commands: left N, right N, up N, down N, wait N, shoot left|up|right, esc, refresh, level N, retry, add N";

    static void Main()
    {
        Start();
        // The loop ends when input runs out or when a script has called Application.Quit.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Start()
    {
        // Scenes are registered as builder methods. In this engine LoadScene(0) builds the menu at
        // once, and the one frame that follows runs the new scripts' Start before the first Show.
        SceneManager.scenes[0] = Menu;
        SceneManager.scenes[1] = Cave;
        SceneManager.LoadScene(0);
        Frames(1);
        Console.WriteLine(Commands);
        Show();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or non-numeric count leaves n at 0, so a bare "wait" runs no frame and a bare
        // "left" moves nothing.
        int.TryParse(words.ElementAtOrDefault(1), out int n);
        switch (words.FirstOrDefault())
        {
            case "left": Hold("Horizontal", -1, n); break;
            case "right": Hold("Horizontal", 1, n); break;
            case "up": Hold("Vertical", 1, n); break;
            case "down": Hold("Vertical", -1, n); break;
            case "wait": Frames(n); break;
            // Any other shoot form falls through to default and only prints the help text.
            case "shoot" when words.Length == 2 && words[1] is "left" or "up" or "right":
                Input.buttonsDown.Add("Fire");
                Frames(1);
                // The direction's release event is named from the word, so "left" gives
                // "FireLeft". It comes in the frame between Fire going down and Fire coming up;
                // the tests show that a direction sent after Fire's release fires nothing.
                Input.buttonsUp.Add("Fire" + char.ToUpper(words[1][0]) + words[1].Substring(1));
                Frames(1);
                Input.buttonsUp.Add("Fire");
                Frames(1);
                break;
            case "esc":
                Input.keys.Add("escape");
                Frames(1);
                break;
            case "refresh": Click<BoxCreator>(posts => posts.refresh()); break;
            case "level": Click<SceneMenu>(menu => menu.GoToLevel(n)); break;
            case "retry": Click<SceneMenu>(menu => menu.ReturnToLevel()); break;
            case "add": Click<SceneMenu>(menu => menu.AddScene(n)); break;
            default:
                Console.WriteLine(Commands);
                return;
        }
        // Only recognised commands print the visible state; unknown ones return early with the
        // help text.
        Show();
    }

    static void Hold(string axis, float value, int frames)
    {
        Input.axes[axis] = value;
        Frames(frames);
        // Clearing every axis means only one axis is ever held at a time.
        Input.axes.Clear();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            // Keys and button events last exactly one frame, while axes persist until Hold clears
            // them.
            Input.keys.Clear();
            Input.buttonsDown.Clear();
            Input.buttonsUp.Clear();
        }
    }

    // A button works only while it is on the screen.
    static void Click<T>(Action<T> click)
    {
        // Objects are searched in creation order. When WinScreen and DeathPanel are both visible,
        // WinScreen's SceneMenu is the one clicked.
        var button = Seen().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (button == null) Console.WriteLine("There is no such button on the screen.");
        else
        {
            click(button);
            Frames(1);
        }
    }

    static List<GameObject> Seen() => Engine.objects.FindAll(g => g.activeInHierarchy);

    static void Show()
    {
        var seen = Seen();
        var player = seen.Find(g => g.tag == "Player");
        if (player)
            Console.WriteLine($"Player at {player.transform.position} in room {RoomScript.RoomNumber(player.transform.position)}, facing "
                + (player.transform.localScale.x < 0 ? "right" : "left") + ", camera at " + GameObject.Find("Camera").transform.position);
        var parts = seen.Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.name}: \"{t.text}\"").ToList();
        // Only the wumpus has a SpriteRenderer, so this is true exactly when its sprite has been
        // set.
        if (seen.Any(g => g.GetComponent<SpriteRenderer>()?.sprite != null)) parts.Add("the wumpus is shown");
        foreach (var screen in seen.Where(g => g.name is "WinScreen" or "DeathPanel"))
            parts.Add($"{screen.name} on, alpha {screen.GetComponent<Image>().color.a:0.##}");
        parts.Add("timeScale " + Time.timeScale);
        Console.WriteLine(string.Join(" | ", parts));
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        made.transform.parent = parent?.transform;
        return made;
    }

    static void Box(GameObject owner, float width, float height, bool isTrigger)
    {
        var box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    static Text Label(string name, string text, GameObject parent, Color color)
    {
        var label = Make(name, 0, 0, parent: parent).AddComponent<Text>();
        label.text = text;
        label.color = color;
        return label;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    static void Menu()
    {
        new GameObject("Menu").AddComponent<SceneMenu>();
        var panel = new GameObject("PostPanel");
        // The sign panel writes its posts into the Text on its own object.
        panel.AddComponent<BoxCreator>().Post = panel.AddComponent<Text>();
    }

    // Rooms 1 to 9, three rows of three, centred at -5, 15 and 35 on each axis; the player starts in room 5.
    static void Cave()
    {
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 3; column++)
            {
                // Columns 0, 1 and 2 give centres of -5, 15 and 35. Each pair of neighbouring
                // rooms gets one door each way, built below.
                float x = 20 * column - 5, y = 20 * row - 5;
                if (column < 2)
                {
                    // For centre 15 the door at 23 lands at 29 and the door at 27 lands at 21.
                    // Each landing is 2 past the opposite door's edge, so arriving does not
                    // trigger the way back.
                    Door(x + 8, y, x + 14, y);
                    Door(x + 12, y, x + 6, y);
                }
                if (row < 2)
                {
                    Door(x, y + 8, x, y + 14);
                    Door(x, y + 12, x, y + 6);
                }
            }

        // The arrow template stays inactive, so it neither moves nor collides. The controller
        // keeps it as its Arrow.
        var arrow = Make("Arrow", 0, 0, "FiredArrow");
        arrow.AddComponent<Rigidbody2D>();
        Box(arrow, 0.5f, 0.5f, false);
        arrow.SetActive(false);

        var player = Make("Player", 15, 15, "Player");
        var controller = player.AddComponent<PlayerController>();
        controller.Arrow = arrow;
        controller.Shoot = Sound("Shoot");
        player.AddComponent<arrowScript>().PickUp = Sound("PickUp");
        Box(player, 1, 1, false);
        player.AddComponent<Rigidbody2D>();
        Make("Camera", 0, 0).AddComponent<CompleteCameraController>().player = player.transform;
        // The pickup at 18 is a trigger 3 units to the right of the player's start.
        Box(Make("Arrow pickup", 18, 15, "Arrow"), 1, 1, true);

        var canvas = Make("GameCanvas", 0, 0, "GameCanvas");
        var post = Label("Post", "", canvas, new Color(1, 1, 1, 1));
        Label("ArrowsText", "Arrows = 0", canvas, new Color(1, 1, 1, 1));
        var winScreen = Make("WinScreen", 0, 0, "WinScreen");
        winScreen.AddComponent<Image>();
        winScreen.AddComponent<SceneMenu>();
        Label("WinText", "YOU WIN!", winScreen, new Color(1, 1, 1, 0));
        var deathPanel = Make("DeathPanel", 0, 0);
        deathPanel.AddComponent<Image>();
        deathPanel.AddComponent<SceneMenu>();
        var deathText = Label("DeathText", "GAME OVER", deathPanel, new Color(1, 0, 0, 0));
        var death = Sound("Death");

        var wumpus = Make("Wumpus", 35, 15, "Enemy");
        // A 20 by 20 trigger centred at (35, 15) covers all of room 6, from 25 to 45 on x and 5 to
        // 25 on y.
        Box(wumpus, 20, 20, true);
        wumpus.AddComponent<SpriteRenderer>();
        var sight = wumpus.AddComponent<wumpusScript>();
        // customImage is a private instance field, so it is set by reflection.
        typeof(wumpusScript).GetField("customImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sight, new Sprite { name = "wumpus" });

        // Each hazard or hint is a solid 2 by 2 box that shares the post label, death panel, death
        // text and sound. Touching it with the player's body sends OnCollisionEnter2D.
        void Enter(string name, float x, float y, string message, GameObject parent = null)
        {
            var enter = Make(name, x, y, parent: parent);
            Box(enter, 2, 2, false);
            var script = enter.AddComponent<EnterScript>();
            script.Post = post;
            script.wumpusPannel = deathPanel;
            script.wumpusText = deathText;
            script.Death = death;
            script.message = message;
        }
        // As a child of the wumpus, the body is removed along with the wumpus when the wumpus is
        // destroyed.
        Enter("Wumpus body", 35, 15, "YOU'RE DEAD!!!!!", wumpus);
        Enter("Pit", -5, 15, "YOU'RE DEAD!!!!!");
        Enter("Smell", 15, 19, "You Smell a wumpus");
        Enter("Draft", 15, 11, "You Feel A Draft");
    }

    static void Door(float x, float y, float toX, float toY)
    {
        var door = Make("Door", x, y);
        // A door between columns is 2 wide and 10 tall; a door between rows is 10 wide and 2 tall.
        Box(door, x == toX ? 10 : 2, x == toX ? 2 : 10, true);
        door.AddComponent<RoomScript>().teleportPoint = Make("Landing", toX, toY).transform;
    }
}
