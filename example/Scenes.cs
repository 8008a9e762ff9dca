/*
 * Builds SampleScene in code: cameras, canvases, angle texts, the chart and its slider, the CSV
 * player, the figure's parts with their movement and angle scripts, the RULA scripts and the view
 * managers. Fields, private ones included, are assigned by reflection. Every object goes through
 * Make into objects, which Host.Screen walks. Objects several scripts must share, such as texts
 * and markers, live once in shared under their name. Set, Fill and Get hand them out: Set resolves
 * string values, Fill fills empty serialized fields by field name. Order matters: texts must exist
 * before Set names them, and parts before scripts look them up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Animations.Rigging;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds "SampleScene" in code, wired as the engine's inspector would: the
/// player, the figure, the angle scripts, the RULA assessment, the chart and the layout managers.
/// The "Menu" scene, its one button, is built by Host.Build.
/// </summary>
public class SampleScene
{
    /// <summary>
    /// Instance fields of any visibility, so private serialized fields can be wired; static fields
    /// are excluded.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The angle texts, shared by the angle scripts (writing) and RULA and the chart (reading).</summary>
    static readonly string[] AngleNames =
    {
        "angleHead_F", "angleHead_S", "angleHead_T", "angleTorso_F", "angleTorso_S", "angleTorso_T",
        "angleUpperArm_R_F", "angleUpperArm_R_S", "angleUpperArm_L_F", "angleUpperArm_L_S",
        "angleLowerArm_R_S", "angleLowerArm_L_S", "angleLowerArm_R_T", "angleLowerArm_L_T",
        "angleUpperLeg_R_F", "angleUpperLeg_L_F", "angleUpperLeg_R_S", "angleUpperLeg_L_S",
        "angleLowerLeg_R_S", "angleLowerLeg_L_S",
    };

    /// <summary>
    /// The first object made under a name wins; a later request under that name returns it whatever
    /// type is asked for.
    /// </summary>
    readonly Dictionary<string, object> shared = new Dictionary<string, object>();
    /// <summary>
    /// Every object Make creates, in creation order; Host.Screen iterates it.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();

    public Camera cameraF, cameraS;
    public GameObject guiCanvas, mainCanvas, plot, plotExportButton, videoCanvas, loadPlayer;
    public ParseCSV player;
    public Button playButton;
    public TMP_InputField fps;
    public RULA_Frame rulaFrame;
    public RULA_Sequence rulaSequence;
    public RULA_method_switch methodSwitch;
    public TMP_Dropdown methodDropdown;
    public MyChart chart;
    public ChartScaler chartScaler;
    public Slider chartSlider;
    public RectTransform chartRect;
    public CameraMovement cameraMovement;
    public ManageGUI manageGUI;
    public ManageGUI_OLD manageGUIOld;
    public Reset reset;
    public TwoBoneIKLimit ikLimit;
    /// <summary>
    /// Filled by Part, with a later part of the same name replacing the earlier one.
    /// </summary>
    public readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();

    public SampleScene()
    {
        cameraF = Make("Camera_F").AddComponent<Camera>();
        // The two cameras split the view into left and right halves. Camera_F stands at x = -10,
        // turned 90° about y, so its forward +z points along +x towards the origin.
        cameraF.rect = new Rect(0, 0, 0.5f, 1);
        cameraF.transform.position = new Vector3(-10f, 2f, -0.5f);
        cameraF.transform.rotation = Quaternion.Euler(0, 90f, 0);
        cameraS = Make("Camera_S").AddComponent<Camera>();
        cameraS.rect = new Rect(0.5f, 0, 0.5f, 1);
        cameraS.transform.position = new Vector3(0, 2f, -10f);

        mainCanvas = Make("Main Canvas");
        // These panels start inactive; Screen reports them as hidden until a script activates
        // them.
        guiCanvas = Make("GUI Canvas", active: false);
        plot = Make("Plot", active: false);
        plotExportButton = Make("Plot Export Button", active: false);
        videoCanvas = Make("Video Canvas", active: false);
        // Every angle text is made up front on the main canvas, reading "0°", so later Set calls
        // can name them.
        foreach (var name in AngleNames) ((TMP_Text)Shared(name, typeof(TMP_Text), mainCanvas)).text = "0°";

        // The chart, its size slider and the player that feeds it.
        var chartObject = Make("Chart", plot.transform);
        chart = chartObject.AddComponent<MyChart>();
        chartRect = chartObject.AddComponent<RectTransform>();
        // Starting size that Screen prints, so a scale command shows as a change from (0, 100).
        chartRect.sizeDelta = new Vector2(0, 100);
        chartScaler = chartObject.AddComponent<ChartScaler>();
        chartSlider = Make("Chart Slider", plot.transform).AddComponent<Slider>();
        Set(chartScaler, ("slider", chartSlider), ("chart", chartRect));
        // Fill matches MyChart's empty serialized fields to shared objects by field name, so a
        // field named like an angle text gets that same text.
        Fill(chart, mainCanvas);

        // Figure parts are made under loadPlayer, so they stay inactive in the hierarchy while it
        // is hidden.
        loadPlayer = Make("loadPlayer", active: false);
        player = Make("ParseCSV").AddComponent<ParseCSV>();
        playButton = Make("Play Button", mainCanvas.transform).AddComponent<Button>();
        // The player gets two sprites named play and pause, while the button starts with its own
        // sprite named play; Screen prints the button sprite's name.
        Set(player, ("scale", 0.01f), ("playButton", playButton),
            ("sprite", new[] { new Sprite { name = "play" }, new Sprite { name = "pause" } }),
            ("chartScript", chartObject), ("chart", chart), ("loadPlayer", loadPlayer),
            ("slider", Make("Player Slider", mainCanvas.transform).AddComponent<Slider>()),
            ("frameCountText", Text("Frame Counter", "0/0")));
        playButton.image.sprite = new Sprite { name = "play" };

        var fpsObject = Make("FPS", mainCanvas.transform);
        fps = fpsObject.AddComponent<TMP_InputField>();
        fpsObject.AddComponent<FPSDefaultValue>();

        // Must run before the CameraMovement wiring below, which reads parts["Hip"] and would
        // throw KeyNotFoundException without it.
        BuildFigure();

        var assessment = Make("RULA_Assessment");
        rulaFrame = assessment.AddComponent<RULA_Frame>();
        rulaSequence = assessment.AddComponent<RULA_Sequence>();
        // Only the frame script starts enabled. Both scripts are filled alike, so through shared
        // they get the same marker and text objects.
        rulaSequence.enabled = false;
        foreach (var rula in new MonoBehaviour[] { rulaFrame, rulaSequence })
            Fill(rula, guiCanvas, f => f.EndsWith("_Text") || f == "date" ? mainCanvas : guiCanvas);
        var method = Make("Method", mainCanvas.transform);
        methodDropdown = method.AddComponent<TMP_Dropdown>();
        methodSwitch = method.AddComponent<RULA_method_switch>();
        Set(methodSwitch, ("rula_Assessment", assessment), ("dropdown", methodDropdown));

        var view = Make("View");
        cameraMovement = view.AddComponent<CameraMovement>();
        // The view starts on Camera_F, aimed at the Hip part.
        Set(cameraMovement, ("cam", cameraF), ("target", parts["Hip"].transform), ("camera_F", cameraF), ("camera_S", cameraS));
        manageGUI = view.AddComponent<ManageGUI>();
        Set(manageGUI, ("camera_S", cameraS), ("camera_F", cameraF), ("guiCanvas", guiCanvas), ("plot", plot),
            ("plotExportButton", plotExportButton));
        manageGUIOld = view.AddComponent<ManageGUI_OLD>();
        // ManageGUI_OLD's mainCamera is Camera_S and its mainCamera_2 is Camera_F.
        Set(manageGUIOld, ("mainCamera", cameraS), ("mainCamera_2", cameraF), ("videoCanvas", videoCanvas), ("guiCanvas", guiCanvas));
        reset = view.AddComponent<Reset>();
        Set(reset, ("loadPlayer", loadPlayer));
    }

    /// <summary>
    /// The figure: parts that follow the tracking points, the bones the angle scripts measure,
    /// the angle scripts, and one IK chain on the right arm.
    /// </summary>
    void BuildFigure()
    {
        // Default parent of every part.
        var figure = loadPlayer.transform;
        Part("Hip").AddComponent<MoveHip>();
        var torso = Part("Torso");
        torso.AddComponent<MoveTorzo>();
        // The chest parts ride on the torso and only turn towards the root: +z down the spine.
        var torso2 = Part("Torso2", torso.transform, 0.3f);
        torso2.AddComponent<MoveTorzo2>();
        Part("Torso3", torso.transform, 0.2f).AddComponent<MoveTorzo3>();
        var head = Part("Head");
        head.AddComponent<MoveHead>();
        // The head bone is the head part rolled half a turn, so its up faces the way the body does.
        var headBone = Make("head_BONE", head.transform);
        headBone.transform.localRotation = Quaternion.Euler(0, 0, 180f);
        Part("LUpperArm").AddComponent<MoveLUpperArm>();
        Part("LForearm").AddComponent<MoveLForearm>();
        Part("RUpperArm").AddComponent<MoveRUpperArm>();
        var rForearm = Part("RForearm");
        rForearm.AddComponent<MoveRForearm>();
        // Each side gets an upper and a lower part, each with its side's script and its own part
        // set as obj. The explicit MonoBehaviour type argument gives the conditional's two script
        // types a common type.
        foreach (var side in new[] { "L", "R" })
        {
            var upper = Part("UpperLeg_" + side);
            var lower = Part("LowerLeg_" + side);
            Set<MonoBehaviour>(side == "L" ? upper.AddComponent<MoveUpperLeg_L>() : upper.AddComponent<MoveUpperLeg_R>(), ("obj", upper));
            Set<MonoBehaviour>(side == "L" ? lower.AddComponent<MoveRLoweLeg_L>() : lower.AddComponent<MoveRLoweLeg_R>(), ("obj", lower));
        }

        var angles = Make("Angles", figure);
        // The angle scripts measure against Torso2, not Torso.
        var torsoBone = torso2.transform;
        // Head's F labels show the neck's flexion (the sheet's side views) and its S label the side
        // bend; RULA and the chart read the flexion as angleHead_S and the side bend as angleHead_F.
        Fill(Set(angles.AddComponent<Head>(), ("head_BONE", headBone.transform), ("Torzo_BONE", torsoBone), ("head", head),
            ("uhelHead_F_Text_1", "angleHead_S"), ("uhelHead_S_Text", "angleHead_F"), ("uhelHead_T_Text", "angleHead_T")), mainCanvas);
        Fill(Set(angles.AddComponent<Torso>(), ("torzo_BONE", torsoBone), ("FIGURE", figure), ("torzo", torso),
            ("angleTorzo_F_T", "angleTorso_F"), ("angleTorzo_S_T_L", "angleTorso_S"), ("angleTorzo_T_T", "angleTorso_T")), mainCanvas);
        Fill(Set(angles.AddComponent<UpperArms>(), ("Torzo_BONE", torsoBone),
            ("UpperArm_L_BONE", parts["LUpperArm"].transform), ("UpperArm_R_BONE", parts["RUpperArm"].transform),
            ("leftObject", parts["LUpperArm"]), ("rightObject", parts["RUpperArm"]),
            ("uhelUpperArm_L_S_Text", "angleUpperArm_L_S"), ("uhelUpperArm_R_S_Text", "angleUpperArm_R_S"),
            ("uhelUpperArm_L_F_Text", "angleUpperArm_L_F"), ("uhelUpperArm_R_F_Text", "angleUpperArm_R_F")), mainCanvas);
        Fill(Set(angles.AddComponent<LowerArms>(), ("Torzo_BONES", torsoBone),
            ("lowerArm_R", rForearm.transform), ("lowerArm_L", parts["LForearm"].transform),
            ("upperArm_R", parts["RUpperArm"].transform), ("upperArm_L", parts["LUpperArm"].transform),
            ("leftObject", parts["LForearm"]), ("rightObject", rForearm),
            ("uhelLoweArm_R_S_Text", "angleLowerArm_R_S"), ("uhelLoweArm_L_S_Text", "angleLowerArm_L_S"),
            ("uhelLoweArm_R_T_Text", "angleLowerArm_R_T"), ("uhelLoweArm_L_T_Text", "angleLowerArm_L_T")), mainCanvas);
        // Thighs and LowerLegs get only what Set lists; Fill is not run on them.
        Set(angles.AddComponent<Thighs>(), ("FIGURE", figure),
            ("UpperLeg_L_BONE", parts["UpperLeg_L"].transform), ("UpperLeg_R_BONE", parts["UpperLeg_R"].transform),
            ("angleUpperLeg_L_S_Text", "angleUpperLeg_L_S"), ("angleUpperLeg_R_S_Text", "angleUpperLeg_R_S"),
            ("angleUpperLeg_L_F_Text", "angleUpperLeg_L_F"), ("angleUpperLeg_R_F_Text", "angleUpperLeg_R_F"));
        Set(angles.AddComponent<LowerLegs>(),
            ("lowerLeg_R", parts["LowerLeg_R"].transform), ("lowerLeg_L", parts["LowerLeg_L"].transform),
            ("upperLeg_R", parts["UpperLeg_R"].transform), ("upperLeg_L", parts["UpperLeg_L"].transform),
            ("leftObject", parts["LowerLeg_L"]), ("rightObject", parts["LowerLeg_R"]),
            ("angleLoweLeg_R_S_Text", "angleLowerLeg_R_S"), ("angleLoweLeg_L_S_Text", "angleLowerLeg_L_S"));

        // Right arm chain: chest, upper arm, forearm, and a hand tip at the forearm's end.
        var tip = Make("RHandTip", rForearm.transform);
        // The tip sits 0.25 along the forearm's local z.
        tip.transform.localPosition = new Vector3(0, 0, 0.25f);
        var ik = Make("RArm IK", figure);
        var constraint = ik.AddComponent<TwoBoneIKConstraint>();
        // The target is the tip itself.
        constraint.data = new TwoBoneIKConstraintData
        {
            root = parts["RUpperArm"].transform, mid = rForearm.transform, tip = tip.transform, target = tip.transform,
        };
        ikLimit = ik.AddComponent<TwoBoneIKLimit>();
        ikLimit.body = parts["Torso3"].transform;
        ikLimit.bone1 = parts["RUpperArm"].transform;
        ikLimit.bone2 = rForearm.transform;
        // Only the x bounds fall within a 0..360 range: 0..180 for bone1 and 30..180 for bone2.
        // The ±1e6 y and z bounds lie far outside it.
        ikLimit.minAngleBone1 = new Vector3(0, -1e6f, -1e6f);
        ikLimit.maxAngleBone1 = new Vector3(180, 1e6f, 1e6f);
        ikLimit.minAngleBone2 = new Vector3(30, -1e6f, -1e6f);
        ikLimit.maxAngleBone2 = new Vector3(180, 1e6f, 1e6f);
    }

    /// <summary>
    /// Places the part along its parent's local z, adds a Renderer so Screen can report its colour,
    /// and records it in parts.
    /// </summary>
    GameObject Part(string name, Transform parent = null, float along = 0f)
    {
        var part = Make(name, parent ?? loadPlayer.transform);
        part.AddComponent<Renderer>();
        part.transform.localPosition = new Vector3(0, 0, along);
        parts[name] = part;
        return part;
    }

    /// <summary>
    /// Parents the object only when a parent is given, sets its active flag, and registers it in
    /// objects.
    /// </summary>
    public GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent);
        o.SetActive(active);
        objects.Add(o);
        return o;
    }

    /// <summary>
    /// Registered in shared under its name, so Set can name it with a string.
    /// </summary>
    TMP_Text Text(string name, string text)
    {
        var t = Make(name, mainCanvas.transform).AddComponent<TMP_Text>();
        t.text = text;
        shared[name] = t;
        return t;
    }

    /// <summary>Sets fields by name; a string value names a shared text.</summary>
    T Set<T>(T target, params (string field, object value)[] values)
    {
        // A string is looked up in shared only for TMP_Text fields; other fields get the value as
        // given. An unknown field throws MissingFieldException, an unknown text name throws
        // KeyNotFoundException, and either stops the scene build. Returning the target lets a call
        // be wrapped in Fill.
        foreach (var (field, value) in values)
        {
            var f = target.GetType().GetField(field, Fields) ?? throw new MissingFieldException(target.GetType().Name, field);
            f.SetValue(target, value is string name && f.FieldType == typeof(TMP_Text) ? shared[name] : value);
        }
        return target;
    }

    /// <summary>
    /// Fills the serialized references still empty with the shared object of the field's name,
    /// made on first use under the parent that the field's name picks. Plain objects are the
    /// sheet's markers, hidden until a script lights them.
    /// </summary>
    void Fill(MonoBehaviour target, GameObject parent, Func<string, GameObject> parentOf = null)
    {
        // Serialized means public or marked SerializeField; references are GameObjects and
        // Components. Private fields of base classes are not returned by GetFields, so they stay
        // empty.
        foreach (var f in target.GetType().GetFields(Fields))
        {
            bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
            bool reference = f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component));
            if (serialized && reference && f.GetValue(target) == null)
                f.SetValue(target, Shared(f.Name, f.FieldType, parentOf?.Invoke(f.Name) ?? parent));
        }
    }

    /// <summary>
    /// A plain GameObject is made inactive, as a hidden marker. A component type is added through
    /// the generic AddComponent by reflection, because the type is known only at run time. For
    /// example, a GameObject field S3 yields a hidden S3, while a request for angleHead_F returns
    /// the text already made.
    /// </summary>
    object Shared(string name, Type type, GameObject parent)
    {
        if (!shared.TryGetValue(name, out var value))
        {
            var o = Make(name, parent.transform, active: type != typeof(GameObject));
            value = type == typeof(GameObject) ? o
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
            shared[name] = value;
        }
        return value;
    }

    /// <summary>
    /// Null when no shared object has the name, or when it is not a T.
    /// </summary>
    public T Get<T>(string name) where T : class => shared.TryGetValue(name, out var v) ? v as T : null;
}
