/*
 * Plays back motion rows from a semicolon-separated file on spheres under the "Tracking Points"
 * object. Load reads the file chosen in a dialog, and ReadPoints adds one sphere per non-empty
 * header name. UpdatePointPosition copies one row's angles and scaled positions onto that object's
 * children in child order. While isPlaying is set, Update advances the shared static frame at
 * FPSDefaultValue.FPS_int frames per second and loops or stops near the end. The button methods
 * toggle playback, jump by ten frames or stop.
 */
using UnityEngine;
using System.IO;
using System.Globalization;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ParseCSV : MonoBehaviour
{
    private string csvFile;
    [SerializeField] private float scale;
    /// <summary>
    /// Counts every line after splitting on '\n', including the header and any empty last line, so
    /// a header, 100 rows and a final newline give 102.
    /// </summary>
    public static int frameCount;
    /// <summary>
    /// Frame n is drawn from lines[n + 1], since lines[0] holds the header.
    /// </summary>
    public static int frame = 1;
    public static bool isPlaying = false;
    private string[] lines;
    private GameObject trackingPointsParent;
    [SerializeField] private Button playButton;
    [SerializeField] private Sprite[] sprite;
    [SerializeField] public GameObject chartScript;
    [SerializeField] MyChart chart;
    [SerializeField] private GameObject loadPlayer;


    [SerializeField] private Slider slider;
    private bool loopEnabled = false;

    private float accumulatedTime = 0f;
    [SerializeField] private TMP_Text frameCountText;
    /// <summary>
    /// Frame and slider are reset before the dialog, so a cancelled dialog still leaves them at 0.
    /// The first draw reads lines[2] while frame is still 0, and 0 % 60 == 0, so it also adds chart
    /// data.
    /// </summary>
    public void Load()
    {
        


        frame = 0;
        slider.value = 0;
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel("Open File", "./Data", "csv", false);
        if (paths.Length == 0 || string.IsNullOrEmpty(paths[0]))
        {
            Debug.Log("csvFile is not assigned in the inspector!");
            return; // Exit if the csvFile is not assigned
        }
        csvFile = File.ReadAllText(paths[0]);
        lines = csvFile.Split('\n');
        frameCount = lines.Length;
        ReadPoints();

        trackingPointsParent = GameObject.Find("Tracking Points");
        trackingPointsParent.transform.position = Vector3.zero;


        UpdatePointPosition(1);

        chart.InitializeChart();

        loadPlayer.SetActive(true);
    }

    /// <summary>
    /// Names are tested after trimming but stored untrimmed, so spaces or a '\r' stay in them. An
    /// existing parent is reused and SetParent appends each sphere, so its older children keep the
    /// lower child indexes that UpdatePointPosition maps to.
    /// </summary>
    void ReadPoints()
    {
        if (lines.Length > 0)
        {
            GameObject parent = GameObject.Find("Tracking Points");
            if (parent == null)
            {
                parent = new GameObject("Tracking Points");
            }

            // Split the first line (header) by semicolon
            string[] pointNames = lines[0].Split(';');

            for (int index = 0; index < pointNames.Length; index++)
            {
                var pointName = pointNames[index];


                if (!string.IsNullOrEmpty(pointName.Trim()))
                {
                    // Create a new GameObject using GameObject.CreatePrimitive

                    GameObject point = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    point.name = pointName;
                    point.transform.SetParent(parent.transform);
                    point.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);


                    Debug.Log(pointName);
                }
            }
        }
    }

    void UpdatePointPosition(int frameNumber)
    {
        if (csvFile == null)
        {
            Debug.Log("csvFile is not assigned in the inspector!");
            return; // Exit if the csvFile is not assigned
        }

        // Calculate the index for the next frame
        int nextFrameIndex = frameNumber + 1;

        // Validate the frame number
        if (nextFrameIndex < lines.Length)
        {
            // Split the values of the next frame line by semicolon
            string[] values = lines[nextFrameIndex].Split(';');



            // Six columns per point; column i is not read. E.g. i = 12 drives child 2. A line too
            // short for a point, such as the empty one after a trailing newline, moves nothing.
            for (int i = 0; i + 6 < values.Length; i += 6)
            {
                int pointIndex = i / 6;
                if (pointIndex >= trackingPointsParent.transform.childCount)
                    break;

                Transform pointTransform = trackingPointsParent.transform.GetChild(pointIndex);

                // Set the rotation of the point
                float x;
                // Each axis is set alone, so an unparseable field keeps its old angle. Columns
                // i+1..i+3 feed X, Z, Y. The angles are kept as read, since reading them back from
                // the rotation can give another triple (X 120 reads back as X 60).
                Vector3 angles = pointTransform.rotation.eulerAngles;
                if (TryParseFloat(values[i + 1], out x))
                {
                    angles.x = x;
                    pointTransform.rotation = Quaternion.Euler(x, angles.y, angles.z);

                }

                float z;
                if (TryParseFloat(values[i + 2], out z))
                {
                    angles.z = z;
                    pointTransform.rotation = Quaternion.Euler(angles.x, angles.y, z);

                }

                float y;
                if (TryParseFloat(values[i + 3], out y))
                {
                    pointTransform.rotation = Quaternion.Euler(angles.x, y, angles.z);

                }





                // Columns i+4 to i+6 go to local x, z and y, each multiplied by scale. For
                // example, '2;3;4' with scale 0.5 gives (1, 2, 1.5), and a field that fails to
                // parse keeps its old value.
                if (TryParseFloat(values[i + 4], out float xPosition))
                {
                    pointTransform.localPosition = new Vector3(xPosition * scale, pointTransform.localPosition.y, pointTransform.localPosition.z);
                }

                if (TryParseFloat(values[i + 5], out float yPosition))
                {
                    pointTransform.localPosition = new Vector3(pointTransform.localPosition.x, pointTransform.localPosition.y, yPosition * scale);
                }

                if (TryParseFloat(values[i + 6], out float zPosition))
                {
                    pointTransform.localPosition = new Vector3(pointTransform.localPosition.x, zPosition * scale, pointTransform.localPosition.z);
                }

                

            }
        }
        else
        {
            Debug.LogError("Frame number exceeds available rows in CSV!");
        }

        // Tests the static frame, not frameNumber. During playback frame advances after each draw,
        // so the rows for frames 0, 60 and 120 add chart data, while NextFrame adds data only when
        // it lands on a multiple of 60.
        if (frame % 60 == 0)
        {
            chartScript.GetComponent<MyChart>().AddData();
        }
    }

    /// <summary>
    /// Does nothing before a file is loaded. sprite[1] shows while playing and sprite[0] while
    /// paused, so the array needs at least two entries.
    /// </summary>
    public void PlayPauseResume()
    {
        if (csvFile == null)
        {
            Debug.Log("csvFile is not assigned in the inspector!");
            return; // Exit if the csvFile is not assigned
        }

        if (!isPlaying)
        {
            isPlaying = true;
            playButton.image.sprite = sprite[1];
        }
        else
        {
            isPlaying = false;
            playButton.image.sprite = sprite[0];
        }
    }

    public void Replay()
    {
        if (loopEnabled == true)
        {
            loopEnabled = false;
            return;
        }
        loopEnabled = true;
    }

    public void Stop()
    {

        isPlaying = false;
        // Sets frame one below Update's end test of frameCount - 5. With frameCount 102, frame
        // becomes 96 and lines[97] is drawn.
        frame = frameCount - 6;
        UpdatePointPosition(frame);

    }

    public void NextFrame()
    {

        // Has no upper bound. A frame past the last line makes UpdatePointPosition log an error,
        // and while playing, Update's end test calls Stop.
        frame += 10;
        UpdatePointPosition(frame);
        frameCountText.text = frame.ToString() + "/" + frameCount.ToString();


    }

    public void PreviousFrame()
    {
        // At frame 1 or less, the row for frame 1 is redrawn but frame itself is unchanged, so
        // right after Load the text reads 0. Otherwise frame steps back 10 and is clamped, so 7
        // becomes 1.
        if (frame > 1)
        {

            frame -= 10;
            if (frame < 1)
            {
                frame = 1;
            }
            UpdatePointPosition(frame);
            frameCountText.text = frame.ToString() + "/" + frameCount.ToString();


        }
        else
        {
            UpdatePointPosition(1);
            frameCountText.text = frame.ToString() + "/" + frameCount.ToString();
        }
    }
    void Awake()
    {

    }

    void Update()
    {
        if (isPlaying)
        {
            // Banked time keeps playback at FPS_int frames per second whatever the render rate: at
            // 30, a 0.1 s render frame draws three rows. A zero FPS_int makes the step infinite,
            // so nothing advances.
            accumulatedTime += Time.deltaTime;

            while (accumulatedTime >= (1f / FPSDefaultValue.FPS_int))
            {



                // The last five lines are never drawn during playback. Wrapping clears the chart
                // and spends one step without drawing.
                if (frame >= (frameCount - 5) && loopEnabled == true)
                {
                    frame = 0;
                    chart.CClearChart();
                    accumulatedTime -= (1f / FPSDefaultValue.FPS_int);
                }
                else if (frame >= (frameCount - 5) && loopEnabled == false)
                {
                    Stop();
                }
                else
                {

                    UpdatePointPosition(frame);
                    frameCountText.text = frame.ToString() + "/" + frameCount.ToString();

                    frame += 1;

                    // Time is consumed when a frame is drawn or the loop restarts, so after Stop
                    // the loop draws before exiting.
                    accumulatedTime -= (1f / FPSDefaultValue.FPS_int);
                }

            }

        }

    }

    /// <summary>
    /// Invariant culture makes '.' the decimal separator under any locale, so '1,5' fails and its
    /// field keeps its old value. NumberStyles.Float allows trailing white space, so the '\r' left
    /// by splitting on '\n' still parses.
    /// </summary>
    internal static bool TryParseFloat(string input, out float result)
    {
        return float.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
    }

}
