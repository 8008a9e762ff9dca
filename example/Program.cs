/*
 * Reads commands one line at a time from standard input and turns each into a call on the current
 * scene's scripts, or into simulated mouse input, while the engine loop advances in fixed steps.
 * Run registers Build as the scene builder and loads Menu. Every load passes through Build, which
 * swaps the static scene and menu references and sets built, so Commands draws one frame before it
 * reads the next line. Execute takes menu, frames and screen on any screen and every other command
 * only on SampleScene. Screen prints texts, markers, colours, cameras, panels, parts, chart series
 * and IK poses. Exceptions from a command are printed and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XCharts.Runtime;

/// <summary>
/// Runs the program as the engine would: starts in the menu, runs the frame loop and turns typed
/// commands, one a line from standard input, into the UI events that the scripts handle.
/// </summary>
public static class Host
{
    /// <summary>
    /// Each EngineLoop.Frame call advances by 1/60 s, so "frames 60" runs one simulated second.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Replaced by Build on every load and null on any screen but SampleScene, which is how Execute
    /// refuses scene commands elsewhere.
    /// </summary>
    public static SampleScene scene;
    public static string sceneName;
    static MenuScript menu;
    /// <summary>
    /// Set by Build and cleared by Commands, so a load gets exactly one frame, even when a command
    /// such as menu or reset causes it.
    /// </summary>
    static bool built;

    public static void Main() => Run();

    /// <summary>Starts in the menu and runs the typed commands.</summary>
    public static void Run()
    {
        // The builder must be registered before the first load, because LoadScene only invokes it
        // when it is set; without it, scene and menu stay null.
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene("Menu");
        Commands();
    }

    /// <summary>Runs the commands read from standard input until quit or its end.</summary>
    public static void Commands()
    {
        // Leaves only on "quit", surrounding spaces allowed, or at the end of input.
        while (true)
        {
            // A scene just built shows its first frame before the user can act on it.
            if (built) Frames(1);
            built = false;
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "quit") return;
            // As the engine does, an exception in an event is logged and the program goes on.
            try { Execute(line.Trim()); }
            catch (FormatException) { Console.WriteLine("unknown command: " + line); }
            catch (Exception e)
            {
                // Toggle handlers run through reflection, which wraps their exceptions in
                // TargetInvocationException, so the inner exception is reported. A FormatException
                // from inside a handler arrives here wrapped, not at the unknown-command branch.
                var error = e.InnerException ?? e;
                Console.WriteLine($"Exception: {error.GetType().Name}: {error.Message}");
            }
        }
    }

    /// <summary>
    /// Clears both references first, so nothing from the previous scene survives. A name other than
    /// Menu or SampleScene leaves both null.
    /// </summary>
    static void Build(string name)
    {
        sceneName = name;
        scene = null;
        menu = null;
        if (name == "Menu") menu = new GameObject("MenuButton").AddComponent<MenuScript>();
        else if (name == "SampleScene") scene = new SampleScene();
        Console.WriteLine("scene: " + name);
        built = true;
    }

    /// <summary>
    /// A count of zero or less runs no frame.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Maps each toggle name to the public method called on both RULA scripts; null only sets the
    /// toggle. Names missing from the map print as unknown commands, and both raisedShoulders
    /// toggles share one handler.
    /// </summary>
    static readonly Dictionary<string, string> ToggleHandlers = new Dictionary<string, string>
    {
        ["raisedShoulders_R"] = "RaisedShoulder", ["raisedShoulders_L"] = "RaisedShoulder",
        ["armSupported_R"] = "ArmSupported_R", ["armSupported_L"] = "ArmSupported_L",
        ["legSupported_R"] = "LegSupported", ["legSupported_L"] = "LegSupported",
        ["wristBend_R"] = null, ["wristBend_L"] = null,
    };

    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // rest keeps inner spaces, so "hide Series A" passes "Series A" to HideChart. A missing
        // number parses "" and fails as a FormatException, which prints as unknown command.
        string command = words[0], rest = line.Substring(command.Length).Trim();
        // The rest of the command uses this copy, so a scene loaded while frames run does not
        // change the scene that later steps act on.
        var s = scene;
        switch (command)
        {
            // These three work on any screen; every command below needs SampleScene.
            case "menu":
                if (menu != null) menu.MenuButtonClick(); else Console.WriteLine("no menu button on this screen");
                return;
            case "frames": Frames(int.Parse(rest)); return;
            case "screen": Screen(); return;
        }
        if (s == null)
        {
            Console.WriteLine($"'{command}' is not on this screen");
            return;
        }
        switch (command)
        {
            case "load": s.player.Load(); break;
            case "play": s.player.PlayPauseResume(); break;
            case "stop": s.player.Stop(); break;
            case "next": s.player.NextFrame(); break;
            case "prev": s.player.PreviousFrame(); break;
            case "replay": s.player.Replay(); break;
            case "reset": s.reset.ResetScene(); break;
            case "fps": s.fps.text = rest; break;
            case "toggle":
                // Any state word other than "on" turns the toggle off, for example "toggle
                // wristBend_R yes".
                if (words.Length != 3 || !ToggleHandlers.TryGetValue(words[1], out var handler)) goto default;
                // Get gives null for a name with no shared Toggle, and setting isOn then throws;
                // Commands prints the exception.
                s.Get<Toggle>(words[1]).isOn = words[2] == "on";
                // The handler runs on both RULA scripts, including the disabled sequence one.
                if (handler != null)
                    foreach (var rula in new MonoBehaviour[] { s.rulaFrame, s.rulaSequence })
                        rula.GetType().GetMethod(handler).Invoke(rula, null);
                break;
            case "dropdown":
                if (words.Length != 3) goto default;
                // "method" names the method dropdown; any other name is looked up among the shared
                // dropdowns.
                var dropdown = words[1] == "method" ? s.methodDropdown : s.Get<TMP_Dropdown>(words[1]);
                if (dropdown == null) goto default;
                dropdown.value = int.Parse(words[2]);
                // Only the method dropdown triggers SwitchMethod after its value changes.
                if (words[1] == "method") s.methodSwitch.SwitchMethod();
                break;
            case "rotate": s.manageGUI.AllowRotateViewFunction(); break;
            case "gui": s.manageGUI.AllowGUIFunction(); break;
            case "plot": s.manageGUI.AllowPlot(); break;
            case "lock": s.cameraMovement.EnableLockView(); break;
            case "video": s.manageGUIOld.AllowVideoFunction(); break;
            case "oldgui": s.manageGUIOld.AllowGUIFunction(); break;
            case "hide": s.chart.HideChart(rest); break;
            case "show": s.chart.ShowChart(rest); break;
            case "clear": s.chart.ClearChart(); break;
            case "scale":
                // Invariant culture, so "0.5" parses the same under any system locale. ScaleChart
                // then reads the new slider value.
                s.chartSlider.value = float.Parse(rest, CultureInfo.InvariantCulture);
                s.chartScaler.ScaleChart();
                break;
            case "export": s.chart.ExportCSVChartst(); break;
            case "drag":
                // Expects "drag button x1 y1 x2 y2". "drag 0 100 200 150 200" presses button 0 at
                // (100, 200), moves to (150, 200) and releases. The frames between steps let
                // scripts see the press, the held move and the release in separate frames.
                if (words.Length != 6) goto default;
                int button = int.Parse(words[1]);
                var p = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(p[0], p[1], 0);
                Input.SetMouseButton(button, true);
                Frames(1);
                Input.mousePosition = new Vector3(p[2], p[3], 0);
                Frames(1);
                Input.SetMouseButton(button, false);
                Frames(1);
                break;
            case "scroll":
                // The delta is set once and one frame runs; this code does not zero it afterwards.
                Input.mouseScrollDelta = new Vector2(0, float.Parse(rest, CultureInfo.InvariantCulture));
                Frames(1);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Prints what the screen would show.</summary>
    static void Screen()
    {
        Console.WriteLine("scene: " + sceneName);
        var s = scene;
        if (s == null) return;
        // Only active objects give texts and markers.
        var shown = s.objects.Where(o => o.activeInHierarchy).ToList();
        foreach (var o in shown)
        {
            // A TMP_Text's text comes first, then an input field's; objects with neither are
            // skipped.
            var text = o.GetComponent<TMP_Text>()?.text ?? o.GetComponent<TMP_InputField>()?.text;
            if (text != null) Console.WriteLine($"  {o.name}: {text}");
        }
        // Markers are active objects named S followed by a digit, such as S1 or S12.
        var markers = shown.Where(o => o.name.Length > 1 && o.name[0] == 'S' && char.IsDigit(o.name[1])).Select(o => o.name);
        Console.WriteLine("markers: " + string.Join(" ", markers));
        // Figure parts under the hidden loadPlayer still report their colour. A renderer's
        // material colour wins over an Image's.
        foreach (var o in s.objects.Where(o => o.GetComponent<Renderer>() != null || o.GetComponent<Image>() != null))
            if (o.activeInHierarchy || s.parts.ContainsValue(o))
                Console.WriteLine($"colour {o.name}: {Name(o.GetComponent<Renderer>()?.material.color ?? o.GetComponent<Image>().color)}");
        foreach (var cam in new[] { s.cameraF, s.cameraS })
            Console.WriteLine($"camera {cam.name}: rect {cam.rect} position {cam.transform.position} rotation {cam.transform.rotation}");
        // activeSelf is each panel's own flag, whatever its parents' state.
        foreach (var o in new[] { s.mainCanvas, s.guiCanvas, s.plot, s.plotExportButton, s.videoCanvas, s.loadPlayer })
            Console.WriteLine($"{o.name}: {(o.activeSelf ? "shown" : "hidden")}");
        Console.WriteLine("play button: " + s.playButton.image.sprite.name);
        // Part poses are printed only while loadPlayer is active.
        if (s.loadPlayer.activeSelf)
            foreach (var part in s.parts.Values)
                Console.WriteLine($"part {part.name}: position {part.transform.position} rotation {part.transform.rotation}");
        Console.WriteLine($"chart size: {s.chartRect.sizeDelta}");
        // With no LineChart on the chart object, no series lines are printed.
        var chart = s.chart.GetComponent<LineChart>();
        if (chart != null)
            foreach (var serie in chart.series)
                Console.WriteLine($"  serie {serie.serieName}: {(serie.show ? "shown" : "hidden")}, {serie.dataCount} points");
        var ik = s.ikLimit;
        Console.WriteLine($"ik: body {ik.body.rotation} bone1 {ik.bone1.rotation} bone2 {ik.bone2.rotation}");
    }

    /// <summary>
    /// Sums the absolute red, green and blue differences and ignores alpha; the first name under
    /// 0.01 wins. For example, (1, 0.255, 0) is 0.005 from orange and prints "orange", while
    /// colours with no match print their RGBA values.
    /// </summary>
    static string Name(Color c)
    {
        var names = new (string, Color)[]
        {
            ("red", Color.red), ("orange", new Color(1f, 0.25f, 0f)), ("yellow", Color.yellow), ("white", Color.white),
        };
        foreach (var (name, known) in names)
            if (Math.Abs(c.r - known.r) + Math.Abs(c.g - known.g) + Math.Abs(c.b - known.b) < 0.01f) return name;
        return c.ToString();
    }
}
