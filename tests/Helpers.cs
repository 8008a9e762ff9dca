using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example host on typed commands, as a user would.</summary>
static class Session
{
    /// <summary>Starts the program afresh and types the lines; returns what it printed.</summary>
    public static string Run(params string[] lines)
    {
        // A new run of the program starts with the scripts' static fields at their initial values.
        ParseCSV.frame = 1;
        ParseCSV.frameCount = 0;
        ParseCSV.isPlaying = false;
        ManageGUI.RVAllowe = false;
        ManageGUI.guiAllowe = false;
        CameraMovement.lockViewEnable = true;
        FPSDefaultValue.FPS_int = 0;
        return Type(lines);
    }

    /// <summary>Types more lines into the running scene.</summary>
    public static string Type(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        if (Host.sceneName == null || lines.Length > 0 && lines[0] == "menu") Host.Run();
        else Host.Commands();
        return output.ToString();
    }

    public static SampleScene Scene => Host.scene;
    public static string Text(string name) => Scene.Get<TMP_Text>(name).text;
    public static int Degrees(string name) => int.Parse(Text(name).TrimEnd('°'));
    public static GameObject Part(string name) => Scene.parts[name];
    public static Transform Point(string name) => GameObject.Find("Tracking Points/" + name).transform;
    public static bool Marker(string name) => Scene.Get<GameObject>(name).activeSelf;
}

/// <summary>Writes a recording in the program's CSV layout: per point 3 rotation and 3 position columns.</summary>
static class Recording
{
    public static readonly string[] Points =
    {
        "Root", "25", "26", "Head", "LUpperArm", "LLowerArm", "LHand", "RUpperArm", "RLowerArm", "RHand",
        "LUpperLeg", "LLowerLeg", "LFoot", "RUpperLeg", "RLowerLeg", "RFoot",
    };

    /// <summary>A standing figure, in centimetres: x right, y up, z forward.</summary>
    public static Dictionary<string, Vector3> Standing() => new Dictionary<string, Vector3>
    {
        ["Root"] = new Vector3(0, 100, 0), ["25"] = new Vector3(0, 110, 0), ["26"] = new Vector3(0, 145, 2),
        ["Head"] = new Vector3(0, 160, 4),
        ["LUpperArm"] = new Vector3(-20, 142, 0), ["LLowerArm"] = new Vector3(-22, 115, 0), ["LHand"] = new Vector3(-22, 90, 1),
        ["RUpperArm"] = new Vector3(20, 142, 0), ["RLowerArm"] = new Vector3(22, 115, 0), ["RHand"] = new Vector3(22, 90, 1),
        ["LUpperLeg"] = new Vector3(-10, 95, 0), ["LLowerLeg"] = new Vector3(-10, 50, 2), ["LFoot"] = new Vector3(-10, 8, 0),
        ["RUpperLeg"] = new Vector3(10, 95, 0), ["RLowerLeg"] = new Vector3(10, 50, 2), ["RFoot"] = new Vector3(10, 8, 0),
    };

    /// <summary>Writes rows of the pose that pose(row) gives; returns the file's path.</summary>
    public static string Write(int rows, Func<int, Dictionary<string, Vector3>> pose = null)
    {
        var lines = new List<string> { ";" + string.Join(";", Points.Select(p => p + ";;;;;")) };
        for (int row = 0; row < rows; row++)
        {
            var at = pose?.Invoke(row) ?? Standing();
            // Columns per point: rotation x, z, y, then position x, depth, height.
            lines.Add(row + string.Concat(Points.Select(p => FormattableString.Invariant($";0;0;0;{at[p].x};{at[p].z};{at[p].y}"))));
        }
        var path = Path.Combine(Path.GetTempPath(), "recording-" + Guid.NewGuid() + ".csv");
        File.WriteAllText(path, string.Join("\n", lines) + "\n");
        return path;
    }

    /// <summary>The standing figure with the root moved right one centimetre a row.</summary>
    public static string RootAtRowCentimetres(int rows) => Write(rows, row =>
    {
        var pose = Standing();
        pose["Root"] = new Vector3(row, 100, 0);
        return pose;
    });

    /// <summary>The standing figure with some points moved.</summary>
    public static string Pose(int rows, params (string point, Vector3 at)[] moved) => Write(rows, _ =>
    {
        var pose = Standing();
        foreach (var (point, at) in moved) pose[point] = at;
        return pose;
    });
}
