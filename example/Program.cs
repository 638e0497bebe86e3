// Plays Unity's part for the word game in src/Assets, over its real classes and the Unity stand-in in stubs/:
// builds each scene in code as Unity's scene files would hold it, sends Awake, Start and Update to its
// MonoBehaviours, and turns each typed command into the player's click or drag, then runs one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Owns the current scene: the root objects it made and direct references to the game scripts that
/// commands and the screen read, all replaced on each scene load.
/// </summary>
public class Host
{
    public const string Commands = "menu, play N (3 to 9 letters), drag A B (slots 1 to N), next, switch, add switch, options, close options, restart, quit";

    /// <summary>
    /// Only objects made with no parent go here; their children are reached through their
    /// transforms, and Load destroys every root before the next scene is built.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Set by the builder of the scene that has them and nulled by Load, so commands guarded by a
    /// null check match only in that scene.
    /// </summary>
    public InstantiateLetters words;
    public AudioSource cardShuffle;
    public menuChangeSprite menu;
    public optionsScript options;

    /// <summary>
    /// Shows the menu first, then handles one command per console line until input ends, printing
    /// the screen or the refusal after each one.
    /// </summary>
    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Do("menu"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Do(line));
        }
    }

    // Carries out one command and runs one frame; returns the screen, or one line when it cannot be done here.
    public string Do(string command)
    {
        // Splitting without empty entries and joining with single spaces lets extra spacing
        // through: "  add   switch " matches "add switch".
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int from = 0, to = 0;
        switch (string.Join(" ", word))
        {
            case "menu":
                Load(BuildMenu);
                break;
            // Here from holds the letter count, so "play 10" fails the range and falls to default;
            // the lambda reads from while Load runs it, before Do returns.
            case var play when word.Length == 2 && word[0] == "play" && int.TryParse(word[1], out from) && from >= 3 && from <= 9:
                Load(() => BuildWords(from));
                break;
            // words is checked before parsing, so on the menu drag falls to default; the two
            // numbers are slot numbers counted from 1.
            case var drag when word.Length == 3 && word[0] == "drag" && words != null && int.TryParse(word[1], out from) && int.TryParse(word[2], out to):
                // Both numbers must lie within the slot count and the first slot must hold a tile;
                // with 3 slots, "drag 1 4" is refused and no frame runs.
                if (from < 1 || from > words.parent.Length || to < 1 || to > words.parent.Length || words.parent[from - 1].transform.childCount == 0)
                {
                    return "there is no tile in slot " + from + " or no slot " + to + " (slots 1 to " + words.parent.Length + ")";
                }
                // The tile is the first child of its slot and is dropped on the target slot's
                // world position, which BuildWords sets to x = 100 × (slot − 1).
                Drag(words.parent[from - 1].transform.GetChild(0).GetComponent<MoveLetters>(), words.parent[to - 1].transform.position);
                break;
            case "next" when words != null:
                // A hidden button cannot be clicked, so next is refused, without a frame, until
                // the button is active.
                if (!words.nextButton.activeSelf)
                {
                    return "the next button is not shown";
                }
                words.NextQuestion();
                break;
            case "switch" when words != null:
                words.SwitchWord();
                break;
            case "add switch" when words != null:
                words.AddSwitch();
                break;
            case "options" when options != null:
                options.ActivateOptionsPanel();
                break;
            case "close options" when options != null:
                options.DeactivateOptionsPanel();
                break;
            case "restart" when options != null:
                options.RestartProgress();
                break;
            case "quit" when options != null:
                options.Quit();
                break;
            // Also reached by a known command whose scene is not loaded, such as next on the menu,
            // because its guard fails.
            default:
                return "not a command in this scene: " + command + " (commands: " + Commands + ")";
        }
        // Each accepted command, a scene load included, is followed by one Update to the active
        // objects under the roots; refusals return before it.
        Send("Update");
        return Screen();
    }

    /// <summary>
    /// Calls the three drag handlers in the order of a drag, begin, drag and end, all with the drop
    /// point, so there is no movement in between.
    /// </summary>
    private static void Drag(MoveLetters tile, Vector3 drop)
    {
        var pointer = new PointerEventData { position = new Vector2(drop.x, drop.y) };
        tile.OnBeginDrag(pointer);
        tile.OnDrag(pointer);
        tile.OnEndDrag(pointer);
    }

    /// <summary>
    /// Reports the menu when one is loaded and the word scene otherwise, so one of the two scenes
    /// must have been built.
    /// </summary>
    public string Screen()
    {
        if (menu != null)
        {
            return "levels: " + string.Join(", ", menu.menuButtons.Select((button, i) => (i + 3) + " letters " + button.sprite.name))
                + "\nshown: " + Shown(options.optionsPanel, options.optionsNav);
        }
        // Tiles show their clone names without "(Clone)", so "A(Clone)" shows as A; an empty slot
        // and a null answer letter show as _.
        return "hint: " + words.hintText.text
            + "\ntiles: " + string.Join(" ", words.parent.Select(p => p.transform.childCount == 0 ? "_" : p.transform.GetChild(0).name.Replace("(Clone)", string.Empty)))
            + "\nanswer: " + string.Join(" ", words.answerLetterText.Select(t => t.text ?? "_"))
            + "\ncorrect: " + words.correctText.text + "  level: " + words.levelText.text + "  gold: " + words.goldText.text + "  switches: " + words.switchText.text
            + "\nshown: " + Shown(words.nextButton, words.questionMark, words.hintGO, words.levelEndPanel)
            + "\nsounds played: card shuffle " + cardShuffle.timesPlayed + ", correct " + words.correctSound.timesPlayed;
    }

    private static string Shown(params GameObject[] objects)
    {
        return string.Join(", ", objects.Where(o => o.activeSelf).Select(o => o.name));
    }

    // Replaces the objects of the scene before, as Unity's scene loading does, then sends Awake and Start; Do runs the frame.
    private void Load(Action build)
    {
        foreach (GameObject root in roots)
        {
            UnityEngine.Object.Destroy(root);
        }
        roots.Clear();
        words = null;
        menu = null;
        options = null;
        build();
        Send("Awake");
        Send("Start");
    }

    // To each active object of the scene, as it stands before the message.
    private void Send(string message)
    {
        // The objects are listed before any message goes out, so objects made or activated while
        // it runs miss it until the next message.
        var objects = new List<GameObject>();
        foreach (GameObject root in roots)
        {
            Collect(root.transform, objects);
        }
        foreach (GameObject go in objects)
        {
            go.SendMessage(message);
        }
    }

    /// <summary>
    /// Depth first, parent before children; an inactive object hides its whole subtree, so the
    /// letter prefabs never get messages.
    /// </summary>
    private static void Collect(Transform transform, List<GameObject> objects)
    {
        if (transform.gameObject.activeSelf)
        {
            objects.Add(transform.gameObject);
            for (int i = 0; i < transform.childCount; i++)
            {
                Collect(transform.GetChild(i), objects);
            }
        }
    }

    private GameObject Add(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            roots.Add(go);
        }
        go.transform.SetParent(parent);
        return go;
    }

    private T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Add(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Seven level buttons for 3 to 9 letters, of which only the first is given the unlocked sprite
    /// here.
    /// </summary>
    private void BuildMenu()
    {
        menu = Add<menuChangeSprite>("Menu");
        Transform canvas = Add("Canvas").transform;
        menu.unlockedSprite = new Sprite { name = "unlocked" };
        menu.lockedSprite = new Sprite { name = "locked" };
        menu.menuButtons = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            menu.menuButtons[i] = Add<Image>((i + 3) + " letters", canvas);
        }
        menu.menuButtons[0].sprite = menu.unlockedSprite;
        options = Add<optionsScript>("Options");
        options.optionsPanel = Add("options panel", canvas);
        options.optionsNav = Add("options nav", canvas);
    }

    // The words of that length, each line of words.txt being "WORD,hint,SCRAMBLED".
    private void BuildWords(int length)
    {
        words = Add<InstantiateLetters>("Game");
        Transform canvas = Add("Canvas").transform;
        cardShuffle = Add<AudioSource>("Card shuffle");
        cardShuffle.gameObject.tag = "audio";
        words.parent = new GameObject[length];
        words.nearestTransform = new Transform[length];
        words.answerLetterText = new Text[length];
        for (int i = 0; i < length; i++)
        {
            words.parent[i] = Add("Slot " + (i + 1), canvas);
            // Slots sit 100 units apart on x, slot 3 at x = 200, so each slot has its own drop
            // position.
            words.parent[i].transform.position = new Vector3(100f * i, 0f, 0f);
            words.nearestTransform[i] = words.parent[i].transform;
            words.answerLetterText[i] = Add<Text>("Answer letter " + (i + 1), canvas);
        }
        GameObject prefabs = Add("Letter prefabs");
        // Only the holder is inactive: the tiles stay active themselves, so copies made of them by
        // Instantiate are active and get Awake.
        prefabs.SetActive(false);
        words.letters = new GameObject[26];
        for (int i = 0; i < 26; i++)
        {
            // Tile i is named by letter i of the alphabet, 0 being A, and has room for nine
            // nearest transforms, the longest word's length.
            MoveLetters tile = Add<MoveLetters>(((char)('A' + i)).ToString(), prefabs.transform);
            tile.nearestTransforms = new Transform[9];
            words.letters[i] = tile.gameObject;
        }
        words.correctText = Add<Text>("Correct", canvas);
        words.levelText = Add<Text>("Level", canvas);
        words.hintText = Add<Text>("Hint text", canvas);
        words.goldText = Add<Text>("Gold", canvas);
        words.switchText = Add<Text>("Switches", canvas);
        words.nextButton = Add("next button", canvas);
        words.hintGO = Add("hint", canvas);
        words.hintGO.AddComponent<UseHint>();
        words.questionMark = Add("question mark", canvas);
        words.levelEndPanel = Add("level end panel", canvas);
        words.correctSound = Add<AudioSource>("Correct sound");
        words.letter = new string[9];
        words.letterToInstantiate = new string[length];
        words.numberToInstantiate = new int[length];
        // Keeps lines whose first comma falls at the given length, the word being before it:
        // "CAT,a pet,TAC" is kept for play 3.
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "words.txt")).Where(l => l.IndexOf(',') == length).ToArray();
        // Everything before the last comma, so "CAT,a pet,TAC" gives "CAT,a pet".
        words.correctAnswers = lines.Select(l => l.Substring(0, l.LastIndexOf(','))).ToArray();
        // The letters after the last comma, one string each: "TAC" gives T, A and C.
        words.myThreeLetters = lines.Select(l => new MultiDimensionalInt { threeLetters = l.Substring(l.LastIndexOf(',') + 1).Select(c => c.ToString()).ToArray() }).ToArray();
    }
}
