/*
 * Tests for the RULA scorers, the frame counter and CSV stepping. Table lookups are called
 * directly on RULA_Frame and RULA_Sequence, with no scene. The band tests run the menu scene,
 * write a reading into an angle text, type a command and read back the score text. The counter and
 * parsing tests call their methods directly. The CSV test loads a generated recording and steps
 * past its end.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>The rules that the jobs rest on: RULA's tables and bands, frame counting, parsing.</summary>
public class RuleTests
{
    [Fact]
    public void TablesReturnZeroOnAZeroScoreAndClampScoresPastTheirRange()
    {
        // A zero score gives 0 in both methods, as do tables B and C.
        Assert.Equal(0, RULA_Frame.TableA(0, 1, 1, 1));
        // In the sequence method, the zero that must give 0 is the last argument.
        Assert.Equal(0, RULA_Sequence.TableA(1, 1, 1, 0));
        Assert.Equal(0, RULA_Frame.TableB(1, 0, 2));
        Assert.Equal(0, RULA_Sequence.TableC(3, 0));
        // Wrist position 4 with a bent wrist (5) reads the fourth wrist column in both methods.
        Assert.Equal(RULA_Frame.TableA(6, 3, 4, 2), RULA_Frame.TableA(6, 3, 5, 2));
        // The frame method's fourth column and the sequence method's bent-wrist reading must
        // agree.
        Assert.Equal(RULA_Frame.TableA(2, 2, 4, 1), RULA_Sequence.TableA(2, 2, 5, 1));
        // The sequence method's largest-looking arguments must read 9.
        Assert.Equal(9, RULA_Sequence.TableA(6, 3, 5, 2));
        Assert.Equal(9, RULA_Sequence.TableB(6, 6, 2));
        // Table B rises with the neck and the trunk, not the legs alone.
        Assert.Equal(7, RULA_Frame.TableB(4, 4, 2));
        // Scores past the last row (8) and column (7) of table C read them.
        Assert.Equal(7, RULA_Frame.TableC(13, 9));
        // Row 11 must read the same cell as row 8.
        Assert.Equal(RULA_Sequence.TableC(8, 2), RULA_Sequence.TableC(11, 2));
        // An in-range cell must not be affected by the clamping.
        Assert.Equal(3, RULA_Frame.TableC(4, 3));
    }

    /// <summary>
    /// Each row gives an angle text, the reading written into it, the score text to read back and
    /// the expected score. Pairs such as -5°/-4°, 19°/20°, 59°/60°, 9°/10° and 4°/5° sit on either
    /// side of one band edge.
    /// </summary>
    [Theory]
    [InlineData("angleUpperArm_L_S", "-5°", "upperArm_L_RULAscore_Text", "2")]
    [InlineData("angleUpperArm_L_S", "-4°", "upperArm_L_RULAscore_Text", "1")]
    [InlineData("angleUpperArm_L_S", "19°", "upperArm_L_RULAscore_Text", "1")]
    [InlineData("angleUpperArm_L_S", "20°", "upperArm_L_RULAscore_Text", "2")]
    [InlineData("angleUpperArm_L_S", "45°", "upperArm_L_RULAscore_Text", "3")]
    [InlineData("angleUpperArm_L_S", "90°", "upperArm_L_RULAscore_Text", "4")]
    [InlineData("angleUpperArm_R_F", "60°", "upperArm_R_RULAscore_Text", "2")]
    [InlineData("angleLowerArm_R_S", "59°", "lowerArm_R_RULAscore_Text", "2")]
    [InlineData("angleLowerArm_R_S", "60°", "lowerArm_R_RULAscore_Text", "1")]
    [InlineData("angleLowerArm_R_S", "100°", "lowerArm_R_RULAscore_Text", "2")]
    [InlineData("angleLowerArm_L_T", "45°", "lowerArm_L_RULAscore_Text", "3")]
    [InlineData("angleHead_S", "-5°", "head_RULAscore_Text", "4")]
    [InlineData("angleHead_S", "9°", "head_RULAscore_Text", "1")]
    [InlineData("angleHead_S", "10°", "head_RULAscore_Text", "2")]
    [InlineData("angleHead_S", "20°", "head_RULAscore_Text", "3")]
    [InlineData("angleHead_T", "5°", "head_RULAscore_Text", "2")]
    [InlineData("angleTorso_S", "4°", "trunk_RULAscore_Text", "1")]
    [InlineData("angleTorso_S", "5°", "trunk_RULAscore_Text", "2")]
    [InlineData("angleTorso_S", "20°", "trunk_RULAscore_Text", "3")]
    [InlineData("angleTorso_S", "60°", "trunk_RULAscore_Text", "4")]
    [InlineData("angleTorso_T", "9°", "trunk_RULAscore_Text", "1")]
    [InlineData("angleTorso_F", "10°", "trunk_RULAscore_Text", "2")]
    public void RulaFrameBandsChangeAtTheirEdges(string angle, string reading, string score, string expected)
    {
        // Before a recording is loaded, only the angle texts' own values reach the scorer.
        Run("menu");
        Scene.Get<TMPro.TMP_Text>(angle).text = reading;
        // The score text is read only after this command, so the assertion sees the score for the
        // new reading.
        Type("frames 1");
        Assert.Equal(expected, Text(score));
    }

    [Fact]
    public void NegativeElbowAngleKeepsTheLowerArmsLastBand()
    {
        Run("menu");
        Scene.Get<TMPro.TMP_Text>("angleLowerArm_R_S").text = "70°";
        // This pass gives the lower arm a band from a positive reading, so the -1° pass has an
        // earlier band to keep.
        Type("frames 1");
        Scene.Get<TMPro.TMP_Text>("angleLowerArm_R_S").text = "-1°";
        Type("frames 1");
        Assert.Equal("1", Text("lowerArm_R_RULAscore_Text"));
    }

    [Fact]
    public void FrameCounterCountsEachDistinctFrameOnceUntilReset()
    {
        var counter = new FrameCounter();
        // Frame 5 is new and its condition holds, so it is counted.
        Assert.True(counter.CheckConditionAndUpdate(5, true));
        // The same frame a second time is not counted again.
        Assert.False(counter.CheckConditionAndUpdate(5, true));
        // A false condition is not counted, even for a new frame.
        Assert.False(counter.CheckConditionAndUpdate(6, false));
        // Frame 4 is distinct, so it counts even though it is lower than 5, bringing the count to
        // 2.
        Assert.True(counter.CheckConditionAndUpdate(4, true));
        Assert.True(counter.HasElapsedFrames(2));
        Assert.False(counter.HasElapsedFrames(3));
        // Reset clears both the count and the frames already seen, so frame 4 counts again.
        counter.Reset();
        Assert.False(counter.HasElapsedFrames(1));
        Assert.True(counter.CheckConditionAndUpdate(4, true));
    }

    [Fact]
    public void AngleTextThatIsNotAWholeNumberReadsAsZero()
    {
        Run("menu");
        Assert.Equal(-12, Scene.rulaFrame.angleToInt("-12°"));
        // A decimal reading is not a whole number, so it reads as 0, the same as text.
        Assert.Equal(0, Scene.rulaFrame.angleToInt("12.5°"));
        Assert.Equal(0, Scene.rulaSequence.angleToInt("n/a°"));
    }

    [Fact]
    public void StepPastTheLastRowKeepsThePointsAndLogsAnError()
    {
        var path = Recording.RootAtRowCentimetres(12);
        Run("menu", "load", path, "next");
        // The second step tries to read beyond the file's last row.
        var output = Type("next");
        Assert.Contains("Frame number exceeds available rows in CSV!", output);
        // The frame index and Root's x stay where the previous step left them.
        Assert.Equal(20, ParseCSV.frame);
        Assert.Equal(0.10f, Point("Root").position.x, 4);
    }
}
