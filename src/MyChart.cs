/*
 * Plots nineteen joint-angle series on an XCharts line chart from the values shown in text labels,
 * and writes the collected data to a CSV file. InitializeChart configures the axes and creates the
 * series whose names AddData, ClearChart, HideChart and ShowChart look up by string. Each AddData
 * call reads every label, turns it into a whole number, and appends one point per series at an x
 * position scaled from ParseCSV.frame over ParseCSV.frameCount. ExportCSVChartst asks for a path
 * and hands it to ExportChartsToCSV, which lays the series out side by side in columns.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using XCharts.Runtime;
using SFB;

public class MyChart : MonoBehaviour
{
    /// <summary>
    /// Labels whose text AddData parses with angleToInt; each one feeds the series with the same
    /// suffix.
    /// </summary>
    [SerializeField] TMPro.TMP_Text angleHead_F;
    [SerializeField] TMPro.TMP_Text angleHead_S;
    [SerializeField] TMPro.TMP_Text angleHead_T;
    [SerializeField] TMPro.TMP_Text angleTorso_F;
    [SerializeField] TMPro.TMP_Text angleTorso_S;
    [SerializeField] TMPro.TMP_Text angleUpperArm_R_F;
    [SerializeField] TMPro.TMP_Text angleUpperArm_R_S;
    [SerializeField] TMPro.TMP_Text angleUpperArm_L_F;
    [SerializeField] TMPro.TMP_Text angleUpperArm_L_S;
    [SerializeField] TMPro.TMP_Text angleLowerArm_R_S;
    [SerializeField] TMPro.TMP_Text angleLowerArm_L_S;
    [SerializeField] TMPro.TMP_Text angleLowerArm_R_T;
    [SerializeField] TMPro.TMP_Text angleLowerArm_L_T;    
    [SerializeField] TMPro.TMP_Text angleUpperLeg_R_F;
    [SerializeField] TMPro.TMP_Text angleUpperLeg_L_F;
    [SerializeField] TMPro.TMP_Text angleUpperLeg_R_S;
    [SerializeField] TMPro.TMP_Text angleUpperLeg_L_S;
    [SerializeField] TMPro.TMP_Text angleLowerLeg_R_S;
    [SerializeField] TMPro.TMP_Text angleLowerLeg_L_S;

    /// <summary>
    /// Handles kept so InitializeChart can set each series' symbol right after creating it.
    /// </summary>
    Serie head_F;
    Serie head_S;
    Serie head_T;
    Serie torso_F;
    Serie torso_S;
    Serie upperArm_R_F;
    Serie upperArm_R_S;
    Serie upperArm_L_F;
    Serie upperArm_L_S;
    Serie lowerArm_R_S;
    Serie lowerArm_L_S;
    Serie lowerArm_R_T;
    Serie lowerArm_L_T;
    Serie upperLeg_R_F;
    Serie upperLeg_L_F;
    Serie upperLeg_R_S;
    Serie upperLeg_L_S;
    Serie lowerLeg_R_S;
    Serie lowerLeg_L_S;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitializeChart()
    {
        // Reuses an existing LineChart or adds one and calls Init, so the method also works on a
        // GameObject without a chart.
        var chart = gameObject.GetComponent<LineChart>();
        if (chart == null)
        {
            chart = gameObject.AddComponent<LineChart>();
            chart.Init(true);
        }

        var title = chart.EnsureChartComponent<Title>();
        title.show = false;

        var tooltip = chart.EnsureChartComponent<Tooltip>();
        tooltip.show = true;

        var legend = chart.EnsureChartComponent<Legend>();
        legend.show = false;

        var xAxis1 = chart.EnsureChartComponent<XAxis>();
        var yAxis1 = chart.EnsureChartComponent<YAxis>();
        xAxis1.show = true;
        yAxis1.show = true;
        xAxis1.type = Axis.AxisType.Value;
        yAxis1.type = Axis.AxisType.Value;
        // Integer division: 600 frames give a ceil rate of 10, and fewer than 60 frames give 0.
        xAxis1.ceilRate = ParseCSV.frameCount/60;
        xAxis1.splitNumber = 10;
        xAxis1.boundaryGap = true;

        // Clears what the chart holds before the series are added again, so a second call starts
        // from the same state instead of stacking more series.
        chart.RemoveData();

        // These names are the keys that AddData, ClearChart, HideChart and ShowChart pass as
        // strings; renaming one here needs the same change in those methods.
        head_F = chart.AddSerie<Line>("head_F", true, false);
        head_S = chart.AddSerie<Line>("head_S", true, false);
        head_T = chart.AddSerie<Line>("head_T", true, false);
        torso_F = chart.AddSerie<Line>("torso_F", true, false);
        torso_S = chart.AddSerie<Line>("torso_S", true, false);
        upperArm_R_F = chart.AddSerie<Line>("upperArm_R_F", true, false);
        upperArm_R_S = chart.AddSerie<Line>("upperArm_R_S", true, false);
        upperArm_L_F = chart.AddSerie<Line>("upperArm_L_F", true, false);
        upperArm_L_S = chart.AddSerie<Line>("upperArm_L_S", true, false);
        lowerArm_R_S = chart.AddSerie<Line>("lowerArm_R_S", true, false);
        lowerArm_L_S = chart.AddSerie<Line>("lowerArm_L_S", true, false);
        lowerArm_R_T = chart.AddSerie<Line>("lowerArm_R_T", true, false);
        lowerArm_L_T = chart.AddSerie<Line>("lowerArm_L_T", true, false);
        upperLeg_R_F = chart.AddSerie<Line>("upperLeg_R_F", true, false);
        upperLeg_L_F = chart.AddSerie<Line>("upperLeg_L_F", true, false);
        upperLeg_R_S = chart.AddSerie<Line>("upperLeg_R_S", true, false);
        upperLeg_L_S = chart.AddSerie<Line>("upperLeg_L_S", true, false);
        lowerLeg_R_S = chart.AddSerie<Line>("lowerLeg_R_S", true, false);
        lowerLeg_L_S = chart.AddSerie<Line>("lowerLeg_L_S", true, false);

        // SymbolType.None draws plain lines with no marker at each point.
        head_F.symbol.type = SymbolType.None;
        head_S.symbol.type = SymbolType.None;
        head_T.symbol.type = SymbolType.None;
        torso_F.symbol.type = SymbolType.None;
        torso_S.symbol.type = SymbolType.None;
        upperArm_R_F.symbol.type = SymbolType.None;
        upperArm_R_S.symbol.type = SymbolType.None;
        upperArm_L_F.symbol.type = SymbolType.None;
        upperArm_L_S.symbol.type = SymbolType.None;
        lowerArm_R_S.symbol.type = SymbolType.None;
        lowerArm_L_S.symbol.type = SymbolType.None;
        lowerArm_R_T.symbol.type = SymbolType.None;
        lowerArm_L_T.symbol.type = SymbolType.None;
        upperLeg_R_F.symbol.type = SymbolType.None;
        upperLeg_L_F.symbol.type = SymbolType.None;
        upperLeg_R_S.symbol.type = SymbolType.None;
        upperLeg_L_S.symbol.type = SymbolType.None;
        lowerLeg_R_S.symbol.type = SymbolType.None;
        lowerLeg_L_S.symbol.type = SymbolType.None;
    }

    public void AddData()
    {
        // Same lookup-or-create step as InitializeChart; a chart created here has none of the
        // named series.
        var chart = gameObject.GetComponent<LineChart>();
        if (chart == null)
        {
            chart = gameObject.AddComponent<LineChart>();
            chart.Init(true);
        }

        // x = 120*frame/frameCount in integer arithmetic, so the recording maps onto 0 to 120:
        // frame 300 of 600 gives 60, and frame 7 of 600 gives 1 (840/600 truncated). Multiplying
        // before dividing keeps the fraction, whereas 300/600*120 would be 0. Every series gets
        // the same x on each call.
        chart.AddData("head_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleHead_F.text));
        chart.AddData("head_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleHead_S.text));
        chart.AddData("head_T", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleHead_T.text));
        chart.AddData("torso_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleTorso_F.text));
        chart.AddData("torso_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleTorso_S.text));
        chart.AddData("upperArm_R_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperArm_R_F.text));
        chart.AddData("upperArm_R_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperArm_R_S.text));
        chart.AddData("upperArm_L_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperArm_L_F.text));
        chart.AddData("upperArm_L_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperArm_L_S.text));
        chart.AddData("lowerArm_R_S", 120*ParseCSV.frame/ParseCSV.frameCount,angleToInt(angleLowerArm_R_S.text));
        chart.AddData("lowerArm_L_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleLowerArm_L_S.text));
        chart.AddData("lowerArm_R_T", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleLowerArm_R_T.text));
        chart.AddData("lowerArm_L_T", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleLowerArm_L_T.text));
        chart.AddData("upperLeg_R_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperLeg_R_F.text));
        chart.AddData("upperLeg_L_F", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperLeg_L_F.text));
        chart.AddData("upperLeg_R_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperLeg_R_S.text));
        chart.AddData("upperLeg_L_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleUpperLeg_L_S.text));
        chart.AddData("lowerLeg_R_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleLowerLeg_R_S.text));
        chart.AddData("lowerLeg_L_S", 120*ParseCSV.frame/ParseCSV.frameCount, angleToInt(angleLowerLeg_L_S.text));
    }

    /// <summary>
    /// Hides a series by name without removing its data, and ShowChart reverses this; the name must
    /// match one given in InitializeChart.
    /// </summary>
    public void HideChart(string serieName)
    {
        gameObject.GetComponent<LineChart>().SetSerieActive(serieName, false);
    }
    public void ShowChart(string serieName)
    {
        gameObject.GetComponent<LineChart>().SetSerieActive(serieName, true);
    }

    public void ClearChart()
    {
        var chart = gameObject.GetComponent<LineChart>();
        // Runs frameCount/60 passes (600 frames → 10). Each pass calls RemoveData_M on every
        // series with the x of the current frame, which stays the same from one pass to the next.
        for (int i = 0; i<ParseCSV.frameCount/60; i++)
        {
            chart.RemoveData_M("head_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("head_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("head_T", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("torso_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("torso_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperArm_R_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperArm_R_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperArm_L_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperArm_L_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerArm_R_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerArm_L_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerArm_R_T", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerArm_L_T", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperLeg_R_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperLeg_L_F", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperLeg_R_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("upperLeg_L_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerLeg_R_S", 120*ParseCSV.frame/ParseCSV.frameCount);
            chart.RemoveData_M("lowerLeg_L_S", 120*ParseCSV.frame/ParseCSV.frameCount);
        }
        
    }

    /// <summary>
    /// Empties every series, whatever the recording's length.
    /// </summary>
    public void CClearChart()
    {
        var chart = gameObject.GetComponent<LineChart>();
        chart.ClearData();
    }

    /// <summary>
    /// Drops the label's last character before parsing, so "-12°" gives -12. Text with a decimal
    /// point, or anything else that is not an integer, is logged and plotted as 0, and an empty
    /// string makes Remove throw.
    /// </summary>
    private int angleToInt(string angle)
    {
        int intAngle;
        if (int.TryParse(angle.Remove(angle.Length - 1), out intAngle))
        {
            return intAngle;
        }
        else
        {
            Debug.Log("Parse Angle Error");
            return 0;
        }
    }

    public void ExportCSVChartst()
    {
        // Opens a save dialog that defaults to Charts.csv; an empty result means no file was
        // chosen, and nothing is written.
        var path = StandaloneFileBrowser.SaveFilePanel("Save File", "", "Charts", "csv");
        if (path.Length == 0 || string.IsNullOrEmpty(path))
        {
            Debug.Log("Path not choosed");
            return;
        }
        ExportChartsToCSV(path, ";");
        Debug.Log("Exported");
    }
    
    // Exports whole chart setup to file in .csv format; header: serie names, then value names; each further line = values of all series at that index
    public void ExportChartsToCSV(string filename, string dataSparator = ";")
    {
        var chart = gameObject.GetComponent<LineChart>();
        // Finds the longest series. Starting at -1 means a chart with no series, or with only
        // empty ones, falls through to the warning branch.
        int countData = -1;
        for (var i = 0; i < chart.series.Count; i++)
        {
            if (chart.series[i].dataCount > countData)
            {
                countData = chart.series[i].dataCount;
            }
        }

        if (countData > 0)
        {
            var lines = new List<string>();
            string serieNames = "";
            string valueNames = "";
            // Builds two header rows. The first holds each series name followed by one separator
            // per value in its first point; the second holds letters from 'X' upward, one per
            // value. For example, two series of 2-value points give "head_F;;head_S;;" above
            // "X;Y;X;Y;", so each name sits over its X column. A series with no points adds its
            // name but no cells.
            for (int j = 0; j < chart.series.Count; j++)
            {
                serieNames += chart.series[j].serieName;
                if (chart.series[j].dataCount > 0)
                {
                    for (int a = 0; a < chart.series[j].data[0].data.Count; a++)
                    {
                        serieNames += dataSparator;
                        valueNames = valueNames + ((char)('X' + a)).ToString() + dataSparator;
                    }
                }
            }

            lines.Add(serieNames);
            lines.Add(valueNames);

            // One row per index up to the longest series. Each series writes its values, each
            // followed by the separator. A series that has run out writes empty cells, one per
            // value of its first point, so later columns stay under their headers: with head_F at
            // 3 points and head_S at 2, the third row ends with ";;" for head_S.
            for (int i = 0; i < countData; i++)
            {
                string serieValues = "";
                for (int j = 0; j < chart.series.Count; j++)
                {
                    if (chart.series[j].dataCount > i)
                    {
                        for (int a = 0; a < chart.series[j].data[i].data.Count; a++)
                        {
                            serieValues += chart.series[j].data[i].data[a].ToString();
                            serieValues += dataSparator;
                        }
                    }
                    else if (chart.series[j].dataCount > 0)
                    {
                        for (int a = 0; a < chart.series[j].data[0].data.Count; a++)
                        {
                            serieValues += dataSparator;
                        }
                    }
                }
                lines.Add(serieValues);
            }
            // WriteAllLines creates the file, or overwrites it if it already exists.
            File.WriteAllLines(filename, lines.ToArray());
        }
        else
        {
            Debug.LogWarning("No data in chart fo write "+filename);
        }
    }
}
