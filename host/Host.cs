// Does Unity's part for the stand-in engine in stubs/.
using System;
using System.IO;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scenes as the editor would, feeds the keyboard, runs the frames and prints the screen.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame of 1/60 second; Run counts its seconds in steps of this size, so Run(2) is about
    /// 120 frames.
    /// </summary>
    public const float Step = 1 / 60f;

    /// <summary>
    /// Registers each scene's builder under its build index; a LoadScene call only records the
    /// index, and the next Engine.Frame clears the old objects and calls the builder.
    /// </summary>
    static Host()
    {
        SceneManager.scenes[1] = Scene1;
        SceneManager.scenes[2] = Wires;
    }

    /// <summary>
    /// The argument "ww" picks the wire scene and a key word per frame; anything else plays scene 1
    /// a typed line per round.
    /// </summary>
    static void Main(string[] args)
    {
        bool wires = args.Length > 0 && args[0] == "ww";
        SceneManager.LoadScene(wires ? 2 : 1);
        // Builds the wire scene and runs its Awake and Start before the first word, so that word's
        // frame only updates.
        if (wires)
            Engine.Frame(Step);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (!wires)
                Play(line);
            else
                foreach (string word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    Walk(word);
        }
    }

    /// <summary>
    /// Creation order is the order of Engine.objects, which decides what FindObjectOfType returns
    /// and the order Play prints labels in.
    /// </summary>
    public static void Scene1()
    {
        TextMessage player = new GameObject("Player").AddComponent<TextMessage>();
        new GameObject("Conversation").AddComponent<ConvoGenerator>().convo = Data("convo.txt");
        new GameObject("Bot").AddComponent<BotGenerator>().names = Data("bots.txt");
        GameObject keyboard = new GameObject("Keyboard");
        TextMeshProUGUI field = Label("TextField", keyboard);
        field.gameObject.AddComponent<TeleType>();
        Label("Message", keyboard).gameObject.AddComponent<SetMessage>().player = player;
        GameObject bubble = new GameObject("Bubble");
        TextMeshProUGUI reply = Label("Reply", bubble);
        Label("Name", bubble);
        GameObject phone = new GameObject("Phone");
        StringCompare compare = phone.AddComponent<StringCompare>();
        compare.startMess = player;
        compare.reply = reply;
        compare.txtField = field;
        compare.failed = new GameObject("Failed").AddComponent<TextMeshProUGUI>();
        compare.failed.text = "Message failed";
        compare.txts = Data("replies.txt");
        phone.AddComponent<PhoneDisp>().typingArea = keyboard;
        Pause pause = new GameObject("Pause").AddComponent<Pause>();
        pause.completeScreen = new GameObject("Complete");
        // The complete screen starts hidden; Run stops once it shows, and its Accuracy label
        // prints only then.
        pause.completeScreen.SetActive(false);
        pause.accuracyText = Label("Accuracy", pause.completeScreen);
    }

    public static void Wires()
    {
        PlayerControllerWW player = new GameObject("Player").AddComponent<PlayerControllerWW>();
        player.objectGraphics = new GameObject("Graphics");
        // Wire i sits at z = 2i - 4, so wire 2 is at z 0 and neighbours are 2 apart.
        for (int i = 0; i < player.wires.Length; i++)
        {
            player.wires[i] = new GameObject("Wire " + i);
            player.wires[i].transform.position = new Vector3(0, 1, 2 * i - 4);
        }
    }

    // Stops early on a scene load or the complete screen.
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            Engine.Frame(Step);
            // This needs a Pause in the scene.
            if (SceneManager.loading >= 0 || Object.FindObjectOfType<Pause>().completeScreen.activeSelf)
                return;
        }
    }

    public static void Play(string line)
    {
        // Old objects stay in Engine.objects until a frame carries out the load, so without this
        // the lookup below could return the previous round's phone.
        if (SceneManager.loading >= 0)
            Run(2);
        StringCompare phone = Object.FindObjectOfType<StringCompare>();
        if (line == "/restart")
        {
            phone.RestartGameManually();
            Run(2);
        }
        else
        {
            // Frame clears inputString at its end, so the line is read in exactly one frame;
            // Run(20) then lets the round play out.
            Input.inputString = line;
            Engine.Frame(Step);
            // Reaches every MonoBehaviour on the phone object; Engine.Call skips any without that
            // method.
            phone.gameObject.SendMessage("OnCollisionEnter", new Collision());
            Run(20);
        }
        foreach (GameObject shown in Engine.objects)
        {
            if (shown.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text && Visible(shown.transform))
                Console.WriteLine(shown.name + ": " + text.text);
        }
        Console.WriteLine();
    }

    public static void Walk(string word)
    {
        // TryParse also takes numbers, so "0" parses as A; the name check rejects that, leaving
        // only key names in any case, and anything else means no key.
        Input.keyDown = Enum.TryParse(word, true, out KeyCode key) && key.ToString().Equals(word, StringComparison.OrdinalIgnoreCase) ? key : null;
        Engine.Frame(Step);
        PlayerControllerWW player = Object.FindObjectOfType<PlayerControllerWW>();
        Console.WriteLine(word + ": player " + player.transform.position + " graphics " + player.objectGraphics.transform.position);
    }

    /// <summary>
    /// An object shows only if it and every ancestor are active; a root's null parent ends the
    /// climb as visible.
    /// </summary>
    static bool Visible(Transform shown) => shown == null || shown.gameObject.activeSelf && Visible(shown.parent);

    static TextMeshProUGUI Label(string name, GameObject parent)
    {
        GameObject label = new GameObject(name);
        label.transform.parent = parent.transform;
        return label.AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Files are read from the data folder beside the built program.
    /// </summary>
    static TextAsset Data(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)));
}
