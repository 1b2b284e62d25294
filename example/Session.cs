// Unity's part, driven by typed commands: frames, the player's touches, clicks and keys, the other players'
// messages and invitations (given to the Google Play Games stand-in), and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class Session
{
    /// <summary>
    /// Replaced on every Load; roll and Show read this board's dice, tokens, tiles and panels.
    /// </summary>
    readonly TextWriter output;
    public Boards board;

    public Session(TextWriter output)
    {
        this.output = output;
        Host.Reset();
        RealTimeStandIn.Reset();
        admob.Admob.Reset();
        UnityEngine.Purchasing.UnityPurchasing.Reset();
        UnityEngine.Random.InitState(1);
        Host.Output = output.WriteLine;
    }

    // loads a board and shows its first frame
    public void Load(int level)
    {
        board = Boards.Load(level);
        Frame();
    }

    void Frame()
    {
        Host.Frame();
        // A script that called Application.LoadLevel during the frame leaves the board number
        // here. The load happens after the frame, and Load runs one more Frame, so a board that
        // asks again on its first frame loads again at once.
        if (Host.requestedLevel >= 0)
        {
            output.WriteLine("loading board " + Host.requestedLevel);
            Load(Host.requestedLevel);
        }
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds / Time.deltaTime rounded to nearest (ties to even) and
        // recomputed on each pass. Were deltaTime 0.02, wait 0.5 would run 25 frames and wait 0.01
        // (0.5, rounded to 0) none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
    }

    public void Run(string line)
    {
        List<string> words = Words(line);
        // Blank lines are dropped without an echo.
        if (words.Count == 0) return;
        output.WriteLine("> " + line);
        // A bad command (missing word, unparsable number, object not on screen) prints an error
        // line, and the session goes on with the next line.
        try { Command(words); }
        catch (Exception e) { output.WriteLine("error: " + e.Message); }
    }

    void Command(List<string> w)
    {
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            // Press and release fall in separate frames because Host.Frame moves queued touches
            // into the current ones only at its start.
            case "roll": // the finger touches the dice and lifts DX,DY away
                Vector3 at = board.dice.transform.position;
                Host.Touch(at, TouchPhase.Began);
                Frame();
                Host.Touch(new Vector2(at.x + float.Parse(w[1], CultureInfo.InvariantCulture),
                    at.y + float.Parse(w[2], CultureInfo.InvariantCulture)), TouchPhase.Ended);
                Frame();
                break;
            case "click":
                // The words after the method name go as strings; Host.Call converts each one to
                // its parameter's type with the invariant culture.
                Click(Active(w[1]), w[2], w.Skip(3).ToArray<object>());
                break;
            case "tap":
                // OnMouseDown goes to every script on the object, and no frame runs afterwards.
                foreach (MonoBehaviour mb in Active(w[1]).GetComponents<MonoBehaviour>()) Host.Send(mb, "OnMouseDown");
                break;
            case "set":
                GameObject target = Active(w[1]);
                // A slider takes the number; any other object must have an InputField, whose text
                // becomes the remaining words joined by single spaces.
                if (target.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(w[2], CultureInfo.InvariantCulture);
                else target.GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
                break;
            case "key":
                // Key names ignore case, so 'space' gives Space; the frame lets Update see the
                // key.
                Host.Key(Enum.Parse<KeyCode>(w[1], true));
                Frame();
                break;
            case "peer":
                // Each word after 'peer' must parse as a byte, 0 to 255.
                RealTimeStandIn.Deliver(w.Skip(1).Select(byte.Parse).ToArray());
                break;
            case "invite":
                RealTimeStandIn.Invite(w[1]);
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    // a button: the first script on the object with that public method
    static void Click(GameObject target, string method, object[] args)
    {
        // GetMethods sees only public methods, matched by name and argument count. An exception
        // inside the button goes to Host.Report, not to the error line.
        foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
            if (mb.GetType().GetMethods().Any(m => m.Name == method && m.GetParameters().Length == args.Length))
            {
                try { Host.Call(mb, method, args); }
                catch (Exception e) { Host.Report(e); }
                return;
            }
        throw new Exception("no button " + method + " on " + target.name);
    }

    static GameObject Active(string name)
    {
        // Takes the first active object of that name in Host.Objects order; inactive copies are
        // skipped.
        return Host.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy)
            ?? throw new Exception(name + " is not on the screen");
    }

    // each active text, slider, input field, sound, animation, effect and board colour, the tokens' tiles,
    // the owned or mortgaged tiles, the open panels
    void Show()
    {
        foreach (GameObject go in Host.Objects.Where(go => go.activeInHierarchy))
        {
            if (go.GetComponent<Text>() is Text t && t.text != "") output.WriteLine(go.name + ": " + t.text);
            if (go.GetComponent<Slider>() is Slider s) output.WriteLine(go.name + ": " + s.value + " (" + s.minValue + ".." + s.maxValue + ")");
            if (go.GetComponent<InputField>() is InputField f) output.WriteLine(go.name + ": [" + f.text + "]");
            if (go.GetComponent<AudioSource>() is AudioSource a && a.plays > 0)
                output.WriteLine("sound " + go.name + ": " + (a.isPlaying ? "playing" : "paused") + ", played " + a.plays + " times");
            if (go.GetComponent<Animator>() is Animator an && an.state != "") output.WriteLine("animation " + go.name + ": " + an.state);
            if (go.GetComponent<ParticleSystem>() is ParticleSystem ps && ps.isPlaying) output.WriteLine("effect " + go.name + " playing");
            // A child of Colorchanger or an object named boardbg… must have a SpriteRenderer, or
            // the lookup throws.
            if (go.transform.parent?.gameObject.name == "Colorchanger" || go.name.StartsWith("boardbg"))
                output.WriteLine("colour " + go.name + ": " + go.GetComponent<SpriteRenderer>().color);
        }
        foreach (GameObject token in board.tokens)
        {
            // Takes the nearest of the 36 way positions; on a tie the lower index wins, because
            // OrderBy keeps the original order.
            int tile = Enumerable.Range(0, 36).OrderBy(i => Vector3.Distance(Boards.WayPosition(i), token.transform.position)).First();
            output.WriteLine("token " + token.name + " at " + tile + " " + board.tiles[tile]);
        }
        foreach (string name in board.tiles)
        {
            var tile = GameObject.Find(name)?.GetComponent<SpriteRenderer>();
            // A tile is listed only if it has a sprite or a colour other than opaque white.
            if (tile != null && (tile.sprite != null || ((Color32)tile.color).ToString() != "(255,255,255,255)"))
                output.WriteLine("tile " + name + ": " + tile.sprite + " " + tile.color);
        }
        output.WriteLine("panels: " + string.Join(", ", board.panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
    }

    static List<string> Words(string line)
    {
        var words = new List<string>();
        // Splitting on quote marks puts quoted text at odd indexes, which stay whole, while the
        // rest splits on spaces: set Name "a b" gives set, Name and a b. An unclosed quote takes
        // the rest of the line.
        string[] quoted = line.Trim().Split('"');
        for (int i = 0; i < quoted.Length; i++)
            if (i % 2 == 1) words.Add(quoted[i]);
            else words.AddRange(quoted[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return words;
    }
}
