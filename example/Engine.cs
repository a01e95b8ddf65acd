// The engine's part, as Unity plays it: builds the scenes in code, sets the fields the editor would set,
// sends Awake, Start, Update and the trigger and pointer events, and reads typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene's objects live in the static GameObject.all, so a new Engine replaces whatever scene
/// an earlier one built.
/// </summary>
public class Engine
{
    // Tiles, each with its matching slot, in the question panel of each light: 21 right drops in all.
    static readonly int[] tilesPerPanel = { 2, 9, 6, 4 };
    public int scene;

    /// <summary>
    /// Run catches its own exceptions, so a bad line prints an error and the loop goes on to the
    /// end of input.
    /// </summary>
    public static void Main()
    {
        Engine engine = new Engine();
        string line;
        while ((line = Console.ReadLine()) != null)
            engine.Run(line);
    }

    public Engine() => Load(0);

    public void Load(int index)
    {
        // Cleared first so Find and Frame see only the new scene; index 2, and any other index
        // that is not built below, loads empty.
        GameObject.all.Clear();
        scene = index;
        if (index == 0)
            new GameObject("MainMenu").AddComponent<MainMenu>();
        if (index == 1)
            BuildLevel();
        // Awake reaches every object, hidden panels too, before any object gets Start; neither may
        // add objects, since a foreach throws once its List changes.
        foreach (GameObject go in GameObject.all)
            go.SendMessage("Awake");
        foreach (GameObject go in GameObject.all)
            go.SendMessage("Start");
        Console.WriteLine($"scene {index} loaded");
        // A scene asked for while loading is itself loaded before Load returns.
        Frame();
    }

    void BuildLevel()
    {
        GameObject player = new GameObject("Player");
        // Added first, the controller is the player's Collider that Trigger passes.
        CharacterController controller = player.AddComponent<CharacterController>();
        CharacterMovement movement = player.AddComponent<CharacterMovement>();
        movement.controller = controller;
        movement.jumpSpeed = 5f;
        player.AddComponent<LightTrigger>();
        new GameObject("Camera", player.transform).AddComponent<MouseLook>().playerBody = player.transform;

        // The Animators hold the flags State prints; the colliders are what Trigger passes.
        foreach (string name in new[] { "lv1Door", "lv2Platform", "lv3Elevator", "plat1", "plat2", "plat3" })
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Animator>();
            go.AddComponent<Collider>();
        }
        GameObject.Find("lv2Platform").AddComponent<lv2Attach>().Player = player;
        GameObject.Find("lv3Elevator").AddComponent<lv3Attach>().Player = player;
        for (int i = 1; i <= 3; i++)
            GameObject.Find("plat" + i).AddComponent<Attach>().Player = player;
        for (int i = 1; i <= 5; i++)
            new GameObject("Music" + i).AddComponent<AudioSource>();
        new GameObject("GameManager").AddComponent<Manager>();
        GameObject finish = new GameObject("Finish");
        finish.AddComponent<Collider>();
        finish.AddComponent<Finish>().Player = player;
        // A mover with a Collider and no behaviour, for trigger commands that are not the
        // player's.
        new GameObject("Crate").AddComponent<Collider>();

        GameObject canvasObject = new GameObject("Canvas");
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        // The tests expect tiles to move by half the pointer delta at this scale: Q1T2 at (200, 0)
        // dragged by (60, 20) ends at (230, 10).
        canvas.scaleFactor = 2f;
        GameObject questions = new GameObject("Questions", canvasObject.transform);
        for (int q = 1; q <= tilesPerPanel.Length; q++)
        {
            // Lights are top-level, so they stay findable while their panel is hidden; a hidden
            // panel's tiles and slots get no Update, and Find cannot return them.
            new GameObject("Light->Q" + q) { tag = "Light" }.AddComponent<Collider>();
            GameObject panel = new GameObject("Q" + q, questions.transform);
            panel.SetActive(false);
            // Tile i sits at x = 100 * i with its slot straight below at y = -200, both showing
            // q.i: Q1T2 at (200, 0) pairs with Q1S2 at (200, -200), both labelled 1.2.
            for (int i = 1; i <= tilesPerPanel[q - 1]; i++)
            {
                GameObject tile = new GameObject($"Q{q}T{i}", panel.transform);
                tile.AddComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, 0);
                tile.AddComponent<CanvasGroup>();
                tile.AddComponent<Image>();
                GameObject label = new GameObject("Label", tile.transform);
                label.AddComponent<Text>().text = $"{q}.{i}";
                DragDrop dragDrop = tile.AddComponent<DragDrop>();
                dragDrop.textGameObject = label;
                // The field is private, so reflection fills it as the editor would.
                typeof(DragDrop).GetField("canvas", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dragDrop, canvas);

                GameObject slot = new GameObject($"Q{q}S{i}", panel.transform);
                slot.AddComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, -200);
                slot.AddComponent<Text>().text = $"{q}.{i}";
                slot.AddComponent<Slot>().textGameObject = slot;
            }
        }
    }

    /// <summary>
    /// Only objects active in their hierarchy update, in creation order; a requested scene loads
    /// after every Update, with its request cleared first so it loads once.
    /// </summary>
    public void Frame()
    {
        foreach (GameObject go in GameObject.all)
            if (go.activeInHierarchy)
                go.SendMessage("Update");
        if (SceneManager.requested is int index)
        {
            SceneManager.requested = null;
            Load(index);
        }
    }

    /// <summary>
    /// Keys stay held for every frame, but they count as pressed, and the mouse moves, only on the
    /// first; so key W 10 holds W for 10 frames with one press, and all of it is cleared
    /// afterwards.
    /// </summary>
    void Frames(int count, KeyCode[] keys, Vector2 mouse)
    {
        for (int i = 0; i < count; i++)
        {
            Input.held = keys.ToHashSet();
            Input.pressed = i == 0 ? keys.ToHashSet() : new HashSet<KeyCode>();
            Input.mouse = i == 0 ? mouse : new Vector2();
            Frame();
        }
        Input.held.Clear();
        Input.pressed.Clear();
        Input.mouse = new Vector2();
    }

    /// <summary>
    /// Inactive objects count as missing; Run prints the exception.
    /// </summary>
    static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    // As Unity sends it: to the behaviours of both objects, each with the other's collider.
    static void Trigger(string message, GameObject trigger, GameObject mover)
    {
        // Each side gets the other's first Collider, or null if it has none.
        mover.SendMessage(message, trigger.GetComponent<Collider>());
        trigger.SendMessage(message, mover.GetComponent<Collider>());
    }

    // As Unity's event system sends it; the drop reaches the slot only when the tile lets raycasts through.
    static void Drag(GameObject tile, Vector2 delta, GameObject slot)
    {
        PointerEventData e = new PointerEventData { pointerDrag = tile };
        IBeginDragHandler begin = tile.GetComponent<IBeginDragHandler>() ?? throw new ArgumentException(tile.name + " cannot be dragged");
        tile.GetComponent<IPointerDownHandler>()?.OnPointerDown(e);
        begin.OnBeginDrag(e);
        // Clearing pointerDrag in OnBeginDrag refuses the drag: no drag, drop or end event
        // follows.
        if (e.pointerDrag == null)
        {
            Console.WriteLine(tile.name + " is locked");
            return;
        }
        e.delta = delta;
        tile.GetComponent<IDragHandler>().OnDrag(e);
        CanvasGroup group = tile.GetComponent<CanvasGroup>();
        // After this report, the drop goes to the tile itself if it still blocks raycasts, else to
        // the slot; with no slot named, nothing is dropped.
        Console.WriteLine($"{tile.name} dragged to {tile.GetComponent<RectTransform>().anchoredPosition}, alpha {group.alpha}");
        (group.blocksRaycasts ? tile : slot)?.GetComponent<IDropHandler>()?.OnDrop(e);
        tile.GetComponent<IEndDragHandler>().OnEndDrag(e);
        Console.WriteLine($"{tile.name} at {tile.GetComponent<RectTransform>().anchoredPosition}, color {tile.GetComponent<Image>().color}");
    }

    public void Run(string line)
    {
        // Empty words are dropped, so extra spaces are allowed and a blank line does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        try
        {
            switch (w[0])
            {
                case "play":
                    // The frame after PlayGame loads any scene it asked for; once the menu is
                    // gone, this prints an error.
                    Named("MainMenu").GetComponent<MainMenu>().PlayGame();
                    Frame();
                    break;
                case "key":
                    // Numbers are not keys, and key names match in any case; a numeric last word
                    // is the frame count, else 1: key w LeftShift 10 holds both keys for 10
                    // frames, and a bare key runs one empty frame.
                    KeyCode[] keys = w.Skip(1).Where(s => !int.TryParse(s, out _)).Select(s => Enum.Parse<KeyCode>(s, true)).ToArray();
                    Frames(int.TryParse(w[^1], out int n) ? n : 1, keys, new Vector2());
                    break;
                case "mouse":
                    Frames(1, new KeyCode[0], new Vector2(float.Parse(w[1]), float.Parse(w[2])));
                    break;
                case "frames":
                    Frames(int.Parse(w[1]), new KeyCode[0], new Vector2());
                    break;
                case "enter":
                case "exit":
                    // The third word names the mover, Player if omitted.
                    Trigger(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Named(w[1]), Named(w.Length > 2 ? w[2] : "Player"));
                    Frame();
                    break;
                case "drag":
                    Drag(Named(w[1]), new Vector2(float.Parse(w[2]), float.Parse(w[3])), w.Length > 4 ? Named(w[4]) : null);
                    Frame();
                    break;
                case "state":
                    State();
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // SendMessage invokes by reflection, which wraps a script's exception, so the inner
            // message is shown.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    void State()
    {
        Console.WriteLine($"scene {scene}, score {Slot.increment}, cursor {Cursor.lockState}, visible {Cursor.visible}");
        GameObject player = GameObject.Find("Player");
        if (player != null)
            Console.WriteLine($"player at {player.transform.position}, facing {player.transform.localRotation.eulerAngles.y:0.#}, " +
                $"camera pitch {GameObject.Find("Camera").transform.localRotation.eulerAngles.x:0.#}, parent {player.transform.parent?.name ?? "none"}");
        foreach (GameObject go in GameObject.all)
        {
            // An open panel is an active direct child of Questions.
            if (go.transform.parent?.name == "Questions" && go.activeSelf)
                Console.WriteLine("open panel " + go.name);
            Animator animator = go.GetComponent<Animator>();
            foreach (string flag in animator?.bools.Keys.Where(animator.GetBool) ?? new string[0])
                Console.WriteLine($"{go.name} {flag}");
            if (go.GetComponent<AudioSource>()?.isPlaying == true)
                Console.WriteLine(go.name + " playing");
        }
    }
}
