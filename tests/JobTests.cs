/*
 * Drives the example host the way a user would and checks what each command leaves in the scene.
 * Session.Run resets the scripts' static fields and types command lines into a fresh menu;
 * Session.Type keeps the current scene and types more. The tests then read tracking points, figure
 * parts, readouts, markers, chart series, camera rects or written files. Recordings come from
 * Recording, which writes temporary CSV files. The assembly disables parallel tests because every
 * test shares the static scene list, the console streams and the scripts' statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using XCharts.Runtime;
using Xunit;
using static Session;

/// <summary>One test a job, each through the example host's commands.</summary>
public class JobTests
{
    /// <summary>
    /// Compares by distance rather than exact equality, so float error from parenting and rotation
    /// math stays under the 1e-3 tolerance.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    [Fact]
    public void MenuButtonOpensTheSampleScene()
    {
        // A first line of "menu" makes Session.Type call Host.Run, so the scene is built afresh
        // instead of reusing the last one.
        Run("menu");
        Assert.Equal("SampleScene", Host.sceneName);
        Assert.NotNull(Scene.player);
    }

    [Fact]
    public void LoadMakesOnePointPerHeaderNamePlacedByColumnsXDepthHeightTimesScale()
    {
        Run("menu", "load", Recording.Write(10), "frames 1");
        var points = GameObject.Find("Tracking Points").transform;
        // The points come out in the header's order, which is the order of Recording.Points.
        Assert.Equal(Recording.Points, Enumerable.Range(0, points.childCount).Select(i => points.GetChild(i).name));
        // The CSV gives x 20, depth 0, height 142 (cm); the scene's scale is 0.01.
        Near(new Vector3(0.20f, 1.42f, 0f), Point("RUpperArm").position);
        Assert.True(Scene.loadPlayer.activeSelf);
        // Nineteen series, the same count as the X;Y column pairs the export writes.
        Assert.Equal(19, Scene.chart.GetComponent<LineChart>().series.Count);
    }

    [Fact]
    public void CancelledLoadChangesNothing()
    {
        // An empty path line is how a cancelled file choice is typed.
        var output = Run("menu", "load", "", "frames 1");
        Assert.Contains("csvFile is not assigned", output);
        Assert.Null(GameObject.Find("Tracking Points"));
        Assert.False(Scene.loadPlayer.activeSelf);
        Assert.Null(Scene.chart.GetComponent<LineChart>());
    }

    [Fact]
    public void PlayAdvancesAtTheFpsFieldsRateAndNotAtAllWhenItIsEmpty()
    {
        Run("menu", "load", Recording.Write(40), "frames 1");
        Assert.Equal("240", Scene.fps.text);
        // Two frames of 1/60 s at 240 frames a second advance 8 frames from frame 1; the range
        // allows slack around that.
        Type("play", "frames 2");
        // Two frames of 1/60 s at 240 frames a second.
        Assert.InRange(ParseCSV.frame, 7, 9);
        // "fps" with no value empties the field, and the five frames that follow must leave the
        // frame where it was.
        Type("fps", "frames 1");
        int before = ParseCSV.frame;
        Type("frames 5");
        Assert.Equal(before, ParseCSV.frame);

        Run("menu", "load", Recording.Write(40), "fps 60", "frames 1", "play", "frames 10");
        Assert.Equal(10, ParseCSV.frame);
        // The 42 is the file's line count: a header, 40 rows and the empty piece after the
        // trailing newline, just as 10 rows give 12 further down.
        Assert.Equal("9/42", Text("Frame Counter"));
    }

    [Fact]
    public void PlayStopsAtTheEndOrLoopsWithAClearedChartWhenReplayIsOn()
    {
        var path = Recording.Write(70);
        Run("menu", "load", path, "fps 60", "frames 1", "play", "frames 80");
        Assert.False(ParseCSV.isPlaying);
        // Playback halts five short of frameCount; for 70 rows frameCount is the 72 the chart test
        // divides by, so it stops at 67.
        Assert.Equal(ParseCSV.frameCount - 5, ParseCSV.frame);

        Run("menu", "load", path, "fps 60", "frames 1", "replay", "play", "frames 80");
        Assert.True(ParseCSV.isPlaying);
        // With replay on, the 80 frames run past 67, wrap to the start and land early in the
        // recording.
        Assert.InRange(ParseCSV.frame, 1, 20);
        // The loop cleared the points of frames 0 and 60; frame 0 added one again.
        Assert.All(Scene.chart.GetComponent<LineChart>().series, s => Assert.Equal(1, s.dataCount));

        // A recording of five lines or fewer ends at once; looping it goes on without freezing.
        var shortLoop = Task.Run(() => Run("menu", "load", Recording.Write(3), "fps 60", "frames 1", "replay", "play", "frames 5"));
        // The ten-second wait turns a hang into a failure rather than blocking the whole run.
        Assert.True(shortLoop.Wait(10000), "playback froze");
    }

    [Fact]
    public void NextPrevAndStopMoveTheFrameAndThePoints()
    {
        var path = Recording.RootAtRowCentimetres(40);
        // The root moves one centimetre a row, so its x in metres times 100 names the row that was
        // read.
        Run("menu", "load", path, "next");
        Assert.Equal("10/42", Text("Frame Counter"));
        // Frame n is read from the line after the header's n-th, the row numbered n.
        Assert.Equal(0.10f, Point("Root").position.x, 4);
        Type("prev");
        Assert.Equal(1, ParseCSV.frame);
        Assert.Equal(0.01f, Point("Root").position.x, 4);
        Type("stop");
        // Stop jumps to frame 36, and the root at 0.36 confirms that row 36 was read.
        Assert.Equal(36, ParseCSV.frame);
        Assert.Equal(0.36f, Point("Root").position.x, 4);

        // Ten rows and a trailing newline: the step lands on the empty last line.
        var output = Run("menu", "load", Recording.RootAtRowCentimetres(10), "next");
        // EngineLoop prints "Exception in" when a script throws, so this checks that the step onto
        // the empty line threw nothing.
        Assert.DoesNotContain("Exception", output);
        Assert.Equal("10/12", Text("Frame Counter"));
    }

    [Fact]
    public void FigurePartsFollowTheirTrackingPoints()
    {
        Run("menu", "load", Recording.Write(10), "frames 1");
        var arm = Part("RUpperArm").transform;
        // The arm part sits on its tracking point and aims its +z at the next point down the
        // chain.
        Near(Point("RUpperArm").position, arm.position);
        Near((Point("RLowerArm").position - arm.position).normalized, arm.forward);
        // The shank part is named LowerLeg_R while its points are RLowerLeg and RFoot.
        var shank = Part("LowerLeg_R").transform;
        Near(Point("RLowerLeg").position, shank.position);
        Near((Point("RFoot").position - shank.position).normalized, shank.forward);
    }

    [Fact]
    public void AngleReadoutsAndColoursFollowThePoseOnEachSide()
    {
        // Right arm raised forward to the horizontal.
        Run("menu", "load", Recording.Pose(10, ("RLowerArm", new Vector3(20, 142, 27)), ("RHand", new Vector3(20, 142, 52))), "frames 1");
        // From RUpperArm (20, 142, 0) to RLowerArm (20, 142, 27) the arm points straight forward,
        // which is 90 degrees from hanging down.
        Assert.InRange(Degrees("angleUpperArm_R_S"), 90, 95);
        Assert.Equal(Color.red, Part("RUpperArm").GetComponent<Renderer>().material.color);
        // The colour goes on both the 3D part's material and the matching sheet image.
        Assert.Equal(Color.red, Scene.Get<UnityEngine.UI.Image>("UpperArm_R_S").color);
        Assert.Equal(Color.white, Part("LUpperArm").GetComponent<Renderer>().material.color);

        // Only the right forearm turned out to the side, with the elbow bent under 60 degrees.
        Run("menu", "load", Recording.Pose(10, ("RHand", new Vector3(38, 96, 0))), "frames 1");
        Assert.InRange(Degrees("angleLowerArm_R_T"), 45, 90);
        // The untouched left side reads zero.
        Assert.Equal("0°", Text("angleLowerArm_L_T"));
        Assert.Equal(Color.yellow, Part("RForearm").GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, Part("LForearm").GetComponent<Renderer>().material.color);

        // The head tipped back past the trunk: the extension reads negative and turns the head red.
        Run("menu", "load", Recording.Pose(10, ("Head", new Vector3(0, 158, -6))), "frames 1");
        // From point 26 at (0, 145, 2) the head at (0, 158, -6) leans about 32 degrees back, while
        // the trunk from 25 to 26 leans about 3 forward, giving roughly -35.
        Assert.InRange(Degrees("angleHead_S"), -40, -25);
        Assert.Equal(Color.red, Part("Head").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void RulaFrameScoresThePoseWithTheOperatorsInputs()
    {
        // Toggles and dropdowns stand for the operator's answers; "gui" shows the sheet before the
        // frame is scored.
        Run("menu", "load", Recording.Write(10), "toggle raisedShoulders_R on", "dropdown wristPosition_L 2",
            "toggle wristBend_L on", "dropdown wristTwist_R 1", "dropdown muscleUse_A 1", "dropdown forceLoad_B 3",
            "toggle legSupported_L on", "gui", "frames 1");
        // Upper arm 1+1, lower arm 2, wrist 3+1, twist 2: table A 4, plus muscle 1 = 5.
        Assert.Equal("2", Text("upperArm_R_RULAscore_Text"));
        Assert.Equal("4", Text("postureA_SHEET"));
        Assert.Equal("5", Text("wristArmScore_SHEET"));
        // Neck 1, trunk 1, the unsupported right leg 2: table B 3, plus force 2 = 5.
        Assert.Equal("5", Text("neckTrunkLegScore_SHEET"));
        Assert.Equal("6", Text("RULAScore_Text"));
        // The sheet's date is today's, written as yyyy-MM-dd.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Text("date"));
        Assert.All(new[] { "S1a_1", "S3_3", "S3a_1", "S4_2", "S6_1", "S14_3", "S11_2" }, m => Assert.True(Marker(m), m));

        // The head flexed about 30 degrees past the upright trunk, with no side bend: neck 3.
        Run("menu", "load", Recording.Pose(10, ("Head", new Vector3(0, 157.5f, 10.2f))), "frames 1");
        Assert.Equal("3", Text("head_RULAscore_Text"));
        Assert.True(Marker("S9_3"));
        Assert.False(Marker("S9a_2"));

        // Both arms supported in the lowest band: the upper arm still scores 1.
        Run("menu", "toggle armSupported_L on", "toggle armSupported_R on", "gui", "frames 1");
        Assert.Equal("1", Text("upperArmScore_SHEET"));
        Assert.Equal("2", Text("postureA_SHEET"));
        Assert.Equal("3", Text("RULAScore_Text"));

        // Abduction, midline, neck and trunk twist and side bend, then upright again: each +1 goes.
        var adds = new[] { ("angleUpperArm_R_F", "60°"), ("angleLowerArm_R_T", "45°"), ("angleHead_T", "5°"), ("angleHead_F", "5°"), ("angleTorso_T", "10°"), ("angleTorso_F", "10°") };
        // The readouts are overwritten directly, so the scorer's result follows their text and not
        // the points.
        Run("menu", "gui");
        foreach (var (angle, degrees) in adds) Scene.Get<TMPro.TMP_Text>(angle).text = degrees;
        Type("frames 1");
        Assert.Equal("4", Text("RULAScore_Text"));
        foreach (var (angle, _) in adds) Scene.Get<TMPro.TMP_Text>(angle).text = "0°";
        Type("frames 1");
        // With every readout back at 0°, each added point is gone.
        Assert.Equal(new[] { "1", "2", "1", "1" }, new[] { "upperArm_R_RULAscore_Text", "lowerArm_R_RULAscore_Text", "head_RULAscore_Text", "trunk_RULAscore_Text" }.Select(Text));
        Assert.All(new[] { "S1a_2", "S2a_1", "S9a_1", "S9a_2", "S10a_1", "S10a_2" }, m => Assert.False(Marker(m), m));
    }

    [Fact]
    public void RulaSequenceRaisesABandOnlyOnceHeldFor120Frames()
    {
        // Right arm raised forward 60 degrees: band 45..89, score 3.
        var path = Recording.Pose(140, ("RLowerArm", new Vector3(20, 128.5f, 23.4f)), ("RHand", new Vector3(20, 116, 46.8f)));
        Run("menu", "load", path, "dropdown method 1", "fps 60", "frames 1", "play", "frames 100");
        // About 101 frames have passed, under 120, so the raised band has not taken effect yet.
        Assert.Equal("1", Text("upperArm_R_RULAscore_Text"));
        Type("frames 30");
        // Thirty more frames take the hold past 120, and the band's score of 3 applies.
        Assert.Equal("3", Text("upperArm_R_RULAscore_Text"));
    }

    [Fact]
    public void RulaSequenceScoresABentWristInPosition4AndLightsTheTwistBoxFromTheTwist()
    {
        // Method 1 picks the sequence scorer, as the switch test below shows.
        Run("menu", "dropdown method 1", "dropdown wristPosition_R 3", "toggle wristBend_R on", "frames 1");
        Assert.Equal("5", Text("wristScore_SHEET"));
        // Upper arm 1, lower arm 2, wrist clamped to 4, twist 1.
        Assert.Equal("3", Text("postureA_SHEET"));

        Run("menu", "dropdown method 1", "dropdown wristPosition_R 1", "dropdown wristPosition_L 1", "frames 1");
        // Both wrists at position 1 light the first twist box and not the second.
        Assert.True(Marker("S4_1"));
        Assert.False(Marker("S4_2"));
    }

    [Fact]
    public void MethodSwitchEnablesTheChosenScorer()
    {
        Run("menu", "dropdown method 1");
        Assert.False(Scene.rulaFrame.enabled);
        Assert.True(Scene.rulaSequence.enabled);
        Type("dropdown method 0");
        Assert.True(Scene.rulaFrame.enabled);
        Assert.False(Scene.rulaSequence.enabled);
    }

    [Fact]
    public void ChartGrowsEvery60FramesHidesShowsClearsAndResizes()
    {
        Run("menu", "load", Recording.Write(70), "fps 60", "frames 1", "play", "frames 61", "play");
        var chart = Scene.chart.GetComponent<LineChart>();
        var torso = chart.series.Single(s => s.serieName == "torso_S");
        // One point each at frames 0 and 60.
        Assert.Equal(2, torso.dataCount);
        // x runs 120 * frame / frameCount; y is the readout's whole degrees.
        Assert.Equal(new[] { 120.0 * 60 / 72, 2 }, torso.data[1].data);
        Type("hide torso_S");
        Assert.False(torso.show);
        Type("show torso_S");
        Assert.True(torso.show);
        // Six prevs step back before the chart is cleared.
        Type("prev", "prev", "prev", "prev", "prev", "prev", "clear");
        Assert.Equal(1, torso.dataCount);
        Type("scale 0.5");
        // At scale 0.5 the chart rect's height becomes 225.
        Assert.Equal(225f, Scene.chartRect.sizeDelta.y);
    }

    [Fact]
    public void ExportWritesTheChartAsCsvAndACancelledSaveWritesNothing()
    {
        var file = Path.Combine(Path.GetTempPath(), "chart-" + Guid.NewGuid() + ".csv");
        // The line after "export" is the save path.
        Run("menu", "load", Recording.Write(70), "play", "frames 1", "export", file);
        var lines = File.ReadAllLines(file);
        Assert.StartsWith("head_F;;head_S;;head_T;;torso_F;;", lines[0]);
        Assert.Equal(string.Concat(Enumerable.Repeat("X;Y;", 19)), lines[1]);
        // A header, the X/Y labels and one line of data.
        Assert.Equal(3, lines.Length);

        // An empty path cancels the save.
        var output = Type("export", "");
        Assert.Contains("Path not choosed", output);
        Assert.DoesNotContain("Exported", output);
    }

    [Fact]
    public void MouseOrbitsAndZoomsTheViewCameraAndLockParksTheFixedCameras()
    {
        Run("menu", "rotate", "frames 1");
        var cam = Scene.cameraF.transform;
        float yaw = cam.rotation.eulerAngles.y;
        // A drag of 200 pixels to the right on the full-width view turns 18.75 degrees.
        Type("drag 0 960 540 1160 540");
        Assert.Equal(yaw + 18.75f, cam.rotation.eulerAngles.y, 2);
        Type("scroll 2");
        // Two scroll steps leave the orbit camera 8 units from the hip.
        Assert.Equal(8f, (cam.position - Part("Hip").transform.position).magnitude, 3);
        Type("lock", "frames 1");
        Near(new Vector3(0, 0, -10), Scene.cameraS.transform.position);
        // Locking puts the side camera 10 units behind on -z and the front camera 10 units to -x.
        Near(new Vector3(-10, 0, 0), cam.position);
    }

    [Fact]
    public void LayoutTogglesSetCameraRectsAndCanvases()
    {
        Run("menu", "rotate");
        Assert.Equal(new Rect(0, 0, 1, 1), Scene.cameraF.rect);
        // "rotate" turns the locked view off.
        Assert.False(CameraMovement.lockViewEnable);
        Type("rotate", "gui", "plot");
        // With gui and plot both shown, the two cameras split the screen in halves.
        Assert.Equal(new Rect(0, 0, 0.5f, 1), Scene.cameraF.rect);
        Assert.Equal(new Rect(0.5f, 0, 0.5f, 1), Scene.cameraS.rect);
        Assert.True(Scene.guiCanvas.activeSelf);
        Assert.True(Scene.plot.activeSelf && Scene.plotExportButton.activeSelf);
        Type("plot");
        // A second "plot" hides the chart and its export button together.
        Assert.False(Scene.plot.activeSelf || Scene.plotExportButton.activeSelf);
    }

    [Fact]
    public void OldLayoutTogglesSetCameraRectsAndTheVideoAndGuiCanvases()
    {
        Run("menu", "video");
        // The video layout gives each camera a quarter of the width.
        Assert.Equal(new Rect(0.25f, 0, 0.25f, 1), Scene.cameraS.rect);
        Assert.Equal(new Rect(0, 0, 0.25f, 1), Scene.cameraF.rect);
        Assert.True(Scene.videoCanvas.activeSelf);
        Type("oldgui");
        // The old sheet layout halves the side camera's height.
        Assert.Equal(new Rect(0.25f, 0, 0.25f, 0.5f), Scene.cameraS.rect);
        Assert.True(Scene.guiCanvas.activeSelf);
    }

    [Fact]
    public void ResetHidesThePlayerAndRebuildsTheScene()
    {
        Run("menu", "load", Recording.Write(10));
        var before = Scene;
        var output = Type("reset");
        // The old scene's player is hidden, and a new scene object replaces the old one.
        Assert.False(before.loadPlayer.activeSelf);
        Assert.NotSame(before, Scene);
        Assert.Null(GameObject.Find("Tracking Points"));
        Assert.Contains("Reseted", output);
    }

    [Fact]
    public void IKLimitTurnsTheForearmOnlyWhenTheElbowFoldsPastItsLimit()
    {
        Run("menu", "load", Recording.Write(10), "frames 1");
        var forearm = Part("RForearm").transform;
        // In the standing pose the elbow is within its limit, so the forearm aims at the hand.
        Near((Point("RHand").position - forearm.position).normalized, forearm.forward);

        // The hand folded back beside the shoulder: under the 30 degrees the chain allows.
        Run("menu", "load", Recording.Pose(10, ("RHand", new Vector3(21, 135, 5))), "frames 1");
        forearm = Part("RForearm").transform;
        // Folded past the limit, the forearm no longer points at the hand.
        Assert.True(Vector3.Angle(Point("RHand").position - forearm.position, forearm.forward) > 5f);
        // The forearm is turned out to the limit, not to an unrelated orientation.
        var tip = Scene.ikLimit.GetComponent<UnityEngine.Animations.Rigging.TwoBoneIKConstraint>().data.tip;
        // The elbow angle between the upper arm and the chain's tip is held at the 30-degree
        // limit.
        Assert.Equal(30f, Vector3.Angle(Part("RUpperArm").transform.position - forearm.position, tip.position - forearm.position), 1);
    }
}
