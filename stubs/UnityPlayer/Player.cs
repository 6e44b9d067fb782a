// Stand-in for the Unity player: loads MainMenu, then reads one command a line and runs one frame
// after each, as a person playing the game would give input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    private static Vector3 pointer;

    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Start();
        Console.WriteLine("Scene " + SceneLoader.SceneName + ". Commands: click, type, toggle, slide, mouse, show, png, quit.");
        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            if (line.Trim().Length > 0)
                Console.WriteLine(Run(line));
        }
        return 0;
    }

    /// <summary>Loads the first scene and runs its first frame.</summary>
    public static void Start()
    {
        Application.quitRequested = false;
        // Starts from the scene named MainMenu in the settings file, while Unity's player opens
        // the first scene of its build settings.
        SceneLoader.Load("MainMenu");
        Frame(new bool[3], 0f);
    }

    /// <summary>
    /// One frame with this input. A scene asked for is loaded when it ends and runs its first
    /// frame, so its Start calls are made before the next input.
    /// </summary>
    public static void Frame(bool[] buttons, float scroll)
    {
        // The pointer is kept in world units and turned into screen coordinates through the main
        // camera, so "mouse" takes world positions, while Unity reads screen pixels from the
        // device.
        Input.SetMouse(Camera.main.WorldToScreenPoint(pointer), buttons, scroll);
        string nextScene = PlayerLoop.RunFrame();
        if (nextScene != null)
        {
            SceneLoader.Load(nextScene);
            Frame(new bool[3], 0f);
        }
    }

    /// <summary>Carries out one command, then runs one frame; returns what the player says.</summary>
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool[] buttons = new bool[3];
        float scroll = 0f;
        string reply;
        try
        {
            switch (words[0])
            {
                case "click":
                    // The click event fires directly, without Unity's event system, so the pointer
                    // position plays no part in which button is pressed.
                    reply = Use<Button>(words, b => b.onClick.Invoke());
                    break;
                case "type":
                    reply = Use<InputField>(words, f => f.text = string.Join(" ", words.Skip(2)));
                    break;
                case "toggle":
                    reply = Use<Toggle>(words, t => t.isOn = words[2] == "on");
                    break;
                case "slide":
                    reply = Use<Slider>(words, s => s.value = float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "mouse":
                    pointer = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    for (int i = 3; i < words.Length; i++)
                    {
                        if (words[i] == "scroll")
                            scroll = float.Parse(words[++i], CultureInfo.InvariantCulture);
                        else
                            buttons[Array.IndexOf(new[] { "left", "right", "middle" }, words[i])] = true;
                    }
                    reply = "";
                    break;
                case "show":
                    reply = null;
                    break;
                case "png":
                    reply = SavePng(words[1]);
                    break;
                default:
                    return "Unknown command: " + words[0];
            }
            // Each command is followed by one frame, or two when a scene loads, while Unity's
            // player runs frames without waiting for input.
            Frame(buttons, scroll);
        }
        catch (Exception e)
        {
            return "Exception: " + e;
        }
        return reply ?? Show(words.Length > 1 ? words[1] : "");
    }

    /// <summary>A widget by its full name "Owner.field", or by its field name where only one has it.</summary>
    public static T Widget<T>(string name) where T : Component
    {
        IEnumerable<KeyValuePair<string, Component>> all = SceneLoader.Widgets.Select(w => new KeyValuePair<string, Component>(w.Key, w.Value))
            .Concat(SceneLoader.Texts.Select(t => new KeyValuePair<string, Component>(t.Key, t.Value)));
        List<T> found = all.Where(w => w.Key == name).Select(w => w.Value).OfType<T>().ToList();
        if (found.Count == 0)
            found = all.Where(w => w.Key.EndsWith("." + name)).Select(w => w.Value).OfType<T>().Distinct().ToList();
        if (found.Count > 1)
            found = found.Where(OnScreen).ToList();
        return found.Count == 1 ? found[0] : null;
    }

    private static string Use<T>(string[] words, Action<T> action) where T : Selectable
    {
        if (words.Length < 2)
            return "Which " + typeof(T).Name + "?";
        T widget = Widget<T>(words[1]);
        if (widget == null)
            return "No single " + typeof(T).Name + " is named " + words[1] + ".";
        if (!OnScreen(widget))
            return words[1] + " is not on screen.";
        if (!widget.interactable)
            return words[1] + " is not interactable.";
        action(widget);
        return "ok";
    }

    private static bool OnScreen(Component widget)
    {
        return IsActive(widget.gameObject) && SceneLoader.Owners[widget].activeSelf;
    }

    private static bool IsActive(GameObject obj)
    {
        for (Transform t = obj.transform; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// The scene, its active GameObjects, and each widget's state, for names with this prefix;
    /// with no prefix, the widgets on screen.
    /// </summary>
    public static string Show(string prefix)
    {
        StringBuilder text = new StringBuilder("Scene " + SceneLoader.SceneName + "\nActive:");
        foreach (GameObject obj in PlayerLoop.sceneObjects.Where(o => o.transform.parent == null && o.activeSelf && o.name.StartsWith(prefix)
            && !SceneLoader.Owners.Keys.Any(w => w.gameObject == o)))
        {
            int children = Enumerable.Range(0, obj.transform.childCount).Count(i => obj.transform.GetChild(i).gameObject.activeSelf);
            text.Append(" " + obj.name + (children > 0 ? "(" + children + " children)" : "") + ",");
        }
        foreach (KeyValuePair<string, Selectable> w in SceneLoader.Widgets.Where(w => w.Key.StartsWith(prefix)).OrderBy(w => w.Key))
        {
            bool onScreen = OnScreen(w.Value);
            if (!onScreen && prefix.Length == 0)
                continue;
            string state = w.Value is Toggle t ? (t.isOn ? "on" : "off")
                : w.Value is Slider s ? s.value.ToString(CultureInfo.InvariantCulture) + " (" + s.minValue + ".." + s.maxValue + ")"
                : w.Value is InputField f ? "\"" + f.text + "\"" : "";
            text.Append("\n  " + w.Value.GetType().Name + " " + w.Key + " " + state + (w.Value.interactable ? "" : " [not interactable]") + (onScreen ? "" : " [hidden]"));
        }
        foreach (KeyValuePair<string, Text> t in SceneLoader.Texts.Where(t => t.Key.StartsWith(prefix) && t.Value.text.Length > 0 && IsActive(t.Value.gameObject)).OrderBy(t => t.Key))
            text.Append("\n  Text " + t.Key + ": " + t.Value.text);
        return text.ToString();
    }

    /// <summary>Writes the texture the map display shows as an RGBA PNG, top row first.</summary>
    private static string SavePng(string file)
    {
        Texture2D texture = SceneLoader.Find<MapDisplay>().textureRenderer.sharedMaterial.mainTexture;
        if (texture == null)
            return "The map display shows no texture yet.";
        Color[] pixels = texture.GetPixels();
        MemoryStream raw = new MemoryStream();
        using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
        {
            for (int y = texture.height - 1; y >= 0; y--)
            {
                zlib.WriteByte(0);
                for (int x = 0; x < texture.width; x++)
                {
                    Color c = pixels[y * texture.width + x];
                    foreach (float channel in new[] { c.r, c.g, c.b, c.a })
                        zlib.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp(channel, 0f, 1f) * 255));
                }
            }
        }
        using (BinaryWriter png = new BinaryWriter(File.Create(file)))
        {
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, texture.width);
            BigEndian(header, 4, texture.height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
        }
        return "Wrote " + file + " (" + texture.width + "x" + texture.height + ")";
    }

    private static void BigEndian(byte[] buffer, int index, int value)
    {
        buffer[index] = (byte)(value >> 24);
        buffer[index + 1] = (byte)(value >> 16);
        buffer[index + 2] = (byte)(value >> 8);
        buffer[index + 3] = (byte)value;
    }

    private static void Chunk(BinaryWriter png, string type, byte[] data)
    {
        byte[] length = new byte[4];
        BigEndian(length, 0, data.Length);
        png.Write(length);
        byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        png.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        byte[] check = new byte[4];
        BigEndian(check, 0, (int)~crc);
        png.Write(check);
    }
}
