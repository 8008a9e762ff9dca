/*
 * Scores a RULA-style posture assessment every frame from on-screen angle readouts and UI
 * controls, and fills in a score sheet. Update first runs the per-part methods, which parse angle
 * texts or read dropdowns and toggles into slots of per-part integer arrays and switch the
 * matching red-point markers. It then sums those arrays and takes the worse of left and right.
 * Those values go through TableA and TableB, and their results are combined in TableC for the
 * final score. The toggle handlers RaisedShoulder, ArmSupported_L, ArmSupported_R and LegSupported
 * are public and not called from Update, so their slots hold their last value between calls.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class RULA_Frame : MonoBehaviour
{
    [Header("Others")]
    [SerializeField] TMP_Text date;


    /// <summary>
    /// Angle readouts parsed each frame by angleToInt. The _S texts feed the main band checks, the
    /// _F texts the abduction and bend checks, and the _T texts the twist and midline checks.
    /// </summary>
    [Header("Angles")]
    [SerializeField] TMP_Text angleHead_F;
    [SerializeField] TMP_Text angleHead_S;
    [SerializeField] TMP_Text angleHead_T;

    [SerializeField] TMP_Text angleTorso_F;
    [SerializeField] TMP_Text angleTorso_S;
    [SerializeField] TMP_Text angleTorso_T;

    [SerializeField] TMP_Text angleUpperArm_R_F;
    [SerializeField] TMP_Text angleUpperArm_R_S;
    [SerializeField] TMP_Text angleUpperArm_L_F;
    [SerializeField] TMP_Text angleUpperArm_L_S;

    [SerializeField] TMP_Text angleLowerArm_R_S;
    [SerializeField] TMP_Text angleLowerArm_L_S;
    [SerializeField] TMP_Text angleLowerArm_R_T;
    [SerializeField] TMP_Text angleLowerArm_L_T;

    [Header("Toggles")]

    [SerializeField] Toggle raisedShoulders_R;
    [SerializeField] Toggle raisedShoulders_L;
    [SerializeField] Toggle armSupported_R;
    [SerializeField] Toggle armSupported_L;

    [Header("Wrists Toggles")]

    [SerializeField] TMP_Dropdown wristPosition_R;
    [SerializeField] TMP_Dropdown wristPosition_L;
    [SerializeField] Toggle wristBend_R;
    [SerializeField] Toggle wristBend_L;


    [SerializeField] TMP_Dropdown wristTwist_R;
    [SerializeField] TMP_Dropdown wristTwist_L;

    [Header("Muscle Use / Force / Load")]
    [SerializeField] TMP_Dropdown muscleUse_A;
    [SerializeField] TMP_Dropdown forceLoad_A;
    [SerializeField] TMP_Dropdown muscleUse_B;
    [SerializeField] TMP_Dropdown forceLoad_B;


    [Header("Leg Toggles")]

    [SerializeField] Toggle legSupported_R;
    [SerializeField] Toggle legSupported_L;

    /// <summary>
    /// Per-part result labels; Update rewrites all of them every frame from the slot sums.
    /// </summary>
    [Header("RULA text objects")]
    [SerializeField] TMP_Text upperArm_L_RULAscore_Text;
    [SerializeField] TMP_Text upperArm_R_RULAscore_Text;

    [SerializeField] TMP_Text lowerArm_L_RULAscore_Text;
    [SerializeField] TMP_Text lowerArm_R_RULAscore_Text;

    [SerializeField] TMP_Text head_RULAscore_Text;
    [SerializeField] TMP_Text trunk_RULAscore_Text;

    [SerializeField] TMP_Text wrist_R_RULAscore_Text;
    [SerializeField] TMP_Text wrist_L_RULAscore_Text;

    [SerializeField] TMP_Text RULAScore_Text;
    [SerializeField] TMP_Text leg_L_RULAscore_Text;
    [SerializeField] TMP_Text leg_R_RULAscore_Text;

    [Header("RULA ASSESSMENT SHEET A")]
    [SerializeField] TMP_Text upperArmScore_SHEET;
    [SerializeField] TMP_Text lowerArmScore_SHEET;
    [SerializeField] TMP_Text wristTwistScore_SHEET;

    [SerializeField] TMP_Text wristScore_SHEET;
    [SerializeField] TMP_Text postureA_SHEET;
    [SerializeField] TMP_Text muscleUseA_SHEET;
    [SerializeField] TMP_Text forceLoadA_SHEET;
    [SerializeField] TMP_Text wristArmScore_SHEET;

    [Header("RULA ASSESSMENT SHEET B")]
    [SerializeField] TMP_Text neckScore_SHEET;
    [SerializeField] TMP_Text trunkScore_SHEET;
    [SerializeField] TMP_Text legScore_SHEET;
    [SerializeField] TMP_Text postureB_SHEET;
    [SerializeField] TMP_Text muscleUseB_SHEET;
    [SerializeField] TMP_Text forceLoadB_SHEET;
    [SerializeField] TMP_Text neckTrunkLegScore_SHEET;
    [SerializeField] TMP_Text RULAScore_SHEET;

    /// <summary>
    /// Red-point markers on the sheet. Each scoring method activates the box that matches the worse
    /// side and deactivates its siblings in the same step.
    /// </summary>
    [Header("RULA SHEET RED POINTS STEP 1")]
    [SerializeField] GameObject S1_1;
    [SerializeField] GameObject S1_2;
    [SerializeField] GameObject S1_3;
    [SerializeField] GameObject S1_4;
    [SerializeField] GameObject S1_5;

    [Header("RULA SHEET RED POINTS STEP 1a")]
    [SerializeField] GameObject S1a_1;
    [SerializeField] GameObject S1a_2;

    [Header("RULA SHEET RED POINTS STEP 2")]
    [SerializeField] GameObject S2_1;
    [SerializeField] GameObject S2_2;
    [SerializeField] GameObject S2_3;

    [Header("RULA SHEET RED POINTS STEP 2a")]
    [SerializeField] GameObject S2a_1;

    [Header("RULA SHEET RED POINTS STEP 3")]
    [SerializeField] GameObject S3_1;
    [SerializeField] GameObject S3_2;
    [SerializeField] GameObject S3_3;
    [SerializeField] GameObject S3_4;

    [Header("RULA SHEET RED POINTS STEP 3a")]
    [SerializeField] GameObject S3a_1;


    [Header("RULA SHEET RED POINTS STEP 4")]
    [SerializeField] GameObject S4_1;
    [SerializeField] GameObject S4_2;


    [Header("RULA SHEET RED POINTS STEP 6")]
    [SerializeField] GameObject S6_1;

    [Header("RULA SHEET RED POINTS STEP 7")]
    [SerializeField] GameObject S7_1;
    [SerializeField] GameObject S7_2;
    [SerializeField] GameObject S7_3;
    [SerializeField] GameObject S7_4;
    #region B

    [Header("RULA SHEET RED POINTS STEP 9")]
    [SerializeField] GameObject S9_1;
    [SerializeField] GameObject S9_2;
    [SerializeField] GameObject S9_3;
    [SerializeField] GameObject S9_4;

    [Header("RULA SHEET RED POINTS STEP 9a")]
    [SerializeField] GameObject S9a_1;
    [SerializeField] GameObject S9a_2;


    [Header("RULA SHEET RED POINTS STEP 10")]
    [SerializeField] GameObject S10_1;
    [SerializeField] GameObject S10_2;
    [SerializeField] GameObject S10_3;
    [SerializeField] GameObject S10_4;

    [Header("RULA SHEET RED POINTS STEP 10a")]
    [SerializeField] GameObject S10a_1;
    [SerializeField] GameObject S10a_2;


    [Header("RULA SHEET RED POINTS STEP 11")]
    [SerializeField] GameObject S11_1;
    [SerializeField] GameObject S11_2;


    [Header("RULA SHEET RED POINTS STEP 13")]
    [SerializeField] GameObject S13_1;

    [Header("RULA SHEET RED POINTS STEP 14")]
    [SerializeField] GameObject S14_1;
    [SerializeField] GameObject S14_2;
    [SerializeField] GameObject S14_3;
    [SerializeField] GameObject S14_4;
    #endregion

    /// <summary>
    /// Score arrays with one per body part and side. Slot 0 holds the base band score and later
    /// slots hold adjustments of +1 or -1. The part score is the sum of all five slots, e.g. upper
    /// arm band 2 + abducted 1 + raised 1 - supported 1 = 3.
    /// </summary>
    int[] upperArm_L_RULAscore = new int[5];
    int[] upperArm_R_RULAscore = new int[5];
    int[] lowerArm_L_RULAscore = new int[5];
    int[] lowerArm_R_RULAscore = new int[5];
    int[] wrist_L_RULAscore = new int[5];
    int[] wrist_R_RULAscore = new int[5];
    int[] wristTwist_L_RULAscore = new int[5];
    int[] wristTwist_R_RULAscore = new int[5];
    int[] muscleUse_A_RULAscore = new int[5];
    int[] forceLoad_A_RULAscore = new int[5];
    int[] head_RULAscore = new int[5];
    int[] trunk_RULAscore = new int[5];
    int[] muscleUse_B_RULAscore = new int[5];
    int[] forceLoad_B_RULAscore = new int[5];
    int[] leg_L_RULAscore = new int[5];
    int[] leg_R_RULAscore = new int[5];

    /// <summary>
    /// Worse-side combined values, overwritten on every Update before the sheet texts read them.
    /// </summary>
    int upperArm_RULAscore;
    int lowerArm_RULAscore;
    int wrist_RULAscore;
    int wristTwist_RULAscore;
    int wristArmScore;
    int neckTrunkLegScore;


    /// <summary>
    /// Update rewrites slot 0 for upper arms, head and trunk each frame, so these seeds matter
    /// mostly where a slot can go unwritten. The lower arm keeps it for negative angles, and the
    /// legs keep it until LegSupported first runs; 2 means unsupported.
    /// </summary>
    void Start()
    {
        upperArm_L_RULAscore[0] = 1;
        upperArm_R_RULAscore[0] = 1;
        lowerArm_L_RULAscore[0] = 1;
        lowerArm_R_RULAscore[0] = 1;
        head_RULAscore[0] = 1;
        trunk_RULAscore[0] = 1;
        leg_R_RULAscore[0] = 2;
        leg_L_RULAscore[0] = 2;
        // Local date in year-month-day form, set once when the component starts.
        date.text = DateTime.Now.ToString("yyyy-MM-dd");

    }

    // Update is called once per frame
    void Update()
    {
        #region RULA TABLE A

        // These calls must come before the text and table steps below, or those steps would read
        // the previous frame's slots.
        UpperArmsAngle();
        AdbuctedUpperArms();

        LowerArmsAngle();
        LowerArmMidline();

        NeckPosition();
        NeckTwist();
        NeckBend();

        TrunkPosition();
        TrunkTwist();
        TrunkBend();

        WristsPosition();
        WristsBent();
        WristsTwist();

        MuscleUse_A();
        MuscleUse_B();

        ForcelLoad_A();
        ForcelLoad_B();

        #region UPPER ARM GROUP A TEXTS
        // The sums include slots 2 and 3, which are only changed by the public toggle handlers,
        // not by anything in Update.
        upperArm_L_RULAscore_Text.text = upperArm_L_RULAscore.Sum().ToString();
        upperArm_R_RULAscore_Text.text = upperArm_R_RULAscore.Sum().ToString();
        #endregion

        #region LOWER ARM GROUP A TEXTS
        lowerArm_L_RULAscore_Text.text = lowerArm_L_RULAscore.Sum().ToString();
        lowerArm_R_RULAscore_Text.text = lowerArm_R_RULAscore.Sum().ToString();
        #endregion

        #region WRISTS GROUP A TEXTS
        // The wrist label adds the twist sum, e.g. position 2 + bent 1 + twist 2 shows 5, while
        // TableA receives wrist and twist as separate inputs.
        wrist_R_RULAscore_Text.text = (wrist_R_RULAscore.Sum() + wristTwist_R_RULAscore.Sum()).ToString();
        wrist_L_RULAscore_Text.text = (wrist_L_RULAscore.Sum() + wristTwist_L_RULAscore.Sum()).ToString();

        #endregion

        #region ARM GROUP A TABLE CALCULATION
        // The worse side decides. Each part's left and right sums are compared and the larger
        // feeds the table, e.g. left 2 and right 3 gives 3. A supported arm in the lowest band
        // sums to 0, but the upper arm scores at least 1.
        upperArm_RULAscore = Math.Max(1, Math.Max(upperArm_L_RULAscore.Sum(), upperArm_R_RULAscore.Sum()));
        // No minimum is applied here; if both sums were 0, TableA would return 0 for the whole arm
        // group.
        lowerArm_RULAscore = Math.Max(lowerArm_L_RULAscore.Sum(), lowerArm_R_RULAscore.Sum());
        wrist_RULAscore = Math.Max(wrist_R_RULAscore.Sum(), wrist_L_RULAscore.Sum());
        wristTwist_RULAscore = Math.Max(wristTwist_L_RULAscore.Sum(), wristTwist_R_RULAscore.Sum());

        // Example: upper arm 3, lower arm 2, wrist 2, twist 1 reads table[2,1,1,0], which is 4.
        int tableA = TableA(upperArm_RULAscore, lowerArm_RULAscore, wrist_RULAscore, wristTwist_RULAscore);

        // Only slot 0 of the muscle and force arrays is used, e.g. table 4 + muscle 1 + force 2
        // gives 7.
        wristArmScore = tableA + muscleUse_A_RULAscore[0] + forceLoad_A_RULAscore[0];
        #endregion

        #endregion

        #region RULA TABLE B

        #region HEAD TRUNK LEG GROUP B TEXTS

        // The head sum combines position and the two +1 flags, e.g. 3 + twist 1 + bend 1 shows 5.
        head_RULAscore_Text.text = head_RULAscore.Sum().ToString();
        trunk_RULAscore_Text.text = trunk_RULAscore.Sum().ToString();
        leg_L_RULAscore_Text.text = leg_L_RULAscore.Sum().ToString();
        leg_R_RULAscore_Text.text = leg_R_RULAscore.Sum().ToString();

        #endregion

        #region HEAD TRUNK LEG GROUP B TABLE CALCULATION  
        // Legs use only slot 0 of each side, and the worse side is taken. Example: head 2, trunk
        // 3, leg 2 reads table[1,2,1], which is 5.
        int tableB = TableB(head_RULAscore.Sum(), trunk_RULAscore.Sum(), Math.Max(leg_L_RULAscore[0], leg_R_RULAscore[0]));


        // Same as arm side: up to 9 + 1 + 3 = 13 here, and TableC clamps anything above 7.
        neckTrunkLegScore = tableB + muscleUse_B_RULAscore[0] + forceLoad_B_RULAscore[0];
        #endregion

        #endregion

        #region ASSESSMENT SCORE

        // Example: wrist-arm 5 and neck-trunk-leg 4 read table[4,3], which is 5.
        int score = TableC(wristArmScore, neckTrunkLegScore);

        RULAScore_Text.text = score.ToString();

        #endregion

        #region RULA SHEET TEXTS

        #region SHEET A TEXTS

        // The arm and wrist scores show the table inputs computed above, so the sheet matches the
        // score.
        upperArmScore_SHEET.text = upperArm_RULAscore.ToString();
        lowerArmScore_SHEET.text = lowerArm_RULAscore.ToString();
        wristTwistScore_SHEET.text = wristTwist_RULAscore.ToString();
        wristScore_SHEET.text = wrist_RULAscore.ToString();
        postureA_SHEET.text = tableA.ToString();
        muscleUseA_SHEET.text = muscleUse_A_RULAscore[0].ToString();
        forceLoadA_SHEET.text = forceLoad_A_RULAscore[0].ToString();
        wristArmScore_SHEET.text = wristArmScore.ToString();
        #endregion

        #region SHEET B TEXTS

        neckScore_SHEET.text = head_RULAscore.Sum().ToString();
        trunkScore_SHEET.text = trunk_RULAscore.Sum().ToString();
        // The value shown is 1 only when both legs are supported, otherwise 2, matching the TableB
        // input.
        legScore_SHEET.text = Math.Max(leg_L_RULAscore[0], leg_R_RULAscore[0]).ToString();
        postureB_SHEET.text = tableB.ToString();
        muscleUseB_SHEET.text = muscleUse_B_RULAscore[0].ToString();
        forceLoadB_SHEET.text = forceLoad_B_RULAscore[0].ToString();
        neckTrunkLegScore_SHEET.text = neckTrunkLegScore.ToString();
        #endregion

        #region SCORE TEXT

        RULAScore_SHEET.text = score.ToString();

        #endregion

        #endregion
    }



    /// <summary>
    /// Maps each side's _S angle to a base score: 90 or more gives 4, 45 to 89 gives 3, 20 to 44
    /// gives 2, -5 or less gives 2, and anything else gives 1. Each else-if re-parses the text. The
    /// check values rank the five sheet boxes separately, because two bands share score 2. Only
    /// slot 0 is written.
    /// </summary>
    void UpperArmsAngle()
    {
        int checkL = 0;
        int checkR = 0;
        #region UPPER ARM L
        if (angleToInt(angleUpperArm_L_S.text) >= 90)
        {
            upperArm_L_RULAscore[0] = 4;
            checkL = 5;
        }
        else if (angleToInt(angleUpperArm_L_S.text) >= 45)
        {
            upperArm_L_RULAscore[0] = 3;
            checkL = 4;
        }
        else if (angleToInt(angleUpperArm_L_S.text) >= 20)
        {
            upperArm_L_RULAscore[0] = 2;
            checkL = 3;
        }
        else if (angleToInt(angleUpperArm_L_S.text) <= -5)
        {
            upperArm_L_RULAscore[0] = 2;
            checkL = 2;
        }
        else
        {
            upperArm_L_RULAscore[0] = 1;
            checkL = 1;
        }
        #endregion

        #region UPPER ARM R
        if (angleToInt(angleUpperArm_R_S.text) >= 90)
        {
            upperArm_R_RULAscore[0] = 4;
            checkR = 5;
        }
        else if (angleToInt(angleUpperArm_R_S.text) >= 45)
        {
            upperArm_R_RULAscore[0] = 3;
            checkR = 4;
        }
        else if (angleToInt(angleUpperArm_R_S.text) >= 20)
        {
            upperArm_R_RULAscore[0] = 2;
            checkR = 3;
        }
        else if (angleToInt(angleUpperArm_R_S.text) <= -5)
        {
            upperArm_R_RULAscore[0] = 2;
            checkR = 2;
        }
        else
        {
            upperArm_R_RULAscore[0] = 1;
            checkR = 1;
        }
        #endregion

        // The highest rank on either side picks the box. Example: left at 50 (rank 4) and right at
        // -10 (rank 2) light S1_4 only.
        if (checkL == 5 || checkR == 5)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(true);
        }
        else if (checkL == 4 || checkR == 4)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(true);
            S1_5.SetActive(false);
        }
        else if (checkL == 3 || checkR == 3)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(true);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }
        else if (checkL == 2 || checkR == 2)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(true);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }
        else if (checkL == 1 || checkR == 1)
        {
            S1_1.SetActive(true);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }

    }

    /// <summary>
    /// Both sides share one marker, so S1a_2 is set only after both slots are known.
    /// </summary>
    void AdbuctedUpperArms()
    {
        #region ABDUCTED UPPER ARM (L)
        // Abduction is read from the frontal angle: 60 or more adds 1 in slot 1, less clears it.
        if (angleToInt(angleUpperArm_L_F.text) >= 60)
        {
            upperArm_L_RULAscore[1] = 1;
        }
        else
        {
            upperArm_L_RULAscore[1] = 0;
        }
        #endregion

        #region ABDUCTED UPPER ARM (R)
        if (angleToInt(angleUpperArm_R_F.text) >= 60)
        {
            upperArm_R_RULAscore[1] = 1;
        }
        else
        {
            upperArm_R_RULAscore[1] = 0;
        }
        #endregion

        if (upperArm_R_RULAscore[1] == 1 || upperArm_L_RULAscore[1] == 1)
        {
            S1a_2.SetActive(true);
        }
        else
        {
            S1a_2.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the _S angle: 100 or more gives 2 (rank 3), 60 to 99 gives 1 (rank 1), and 0 to 59
    /// gives 2 (rank 2). A negative angle matches no branch, so slot 0 keeps its earlier value and
    /// that side's rank stays 0.
    /// </summary>
    void LowerArmsAngle()
    {
        int checkL = 0;
        int checkR = 0;

        #region LOWER ARM (L)
        if (angleToInt(angleLowerArm_L_S.text) >= 100)
        {
            lowerArm_L_RULAscore[0] = 2;
            checkL = 3;
        }
        else if (angleToInt(angleLowerArm_L_S.text) >= 60)
        {
            lowerArm_L_RULAscore[0] = 1;
            checkL = 1;
        }
        else if (angleToInt(angleLowerArm_L_S.text) >= 0)
        {
            lowerArm_L_RULAscore[0] = 2;
            checkL = 2;
        }
        #endregion

        #region LOWER ARM (R)
        if (angleToInt(angleLowerArm_R_S.text) >= 100)
        {
            lowerArm_R_RULAscore[0] = 2;
            checkR = 3;
        }
        else if (angleToInt(angleLowerArm_R_S.text) >= 60)
        {
            lowerArm_R_RULAscore[0] = 1;
            checkR = 1;
        }
        else if (angleToInt(angleLowerArm_R_S.text) >= 0)
        {
            lowerArm_R_RULAscore[0] = 2;
            checkR = 2;
        }
        #endregion

        // Ranks are tested in the order 3, 2, 1, so either score-2 box wins over the score-1 box.
        // If both sides are negative, no branch runs and the S2 markers keep their last state.
        if (checkL == 3 || checkR == 3)
        {
            S2_1.SetActive(false);
            S2_2.SetActive(false);
            S2_3.SetActive(true);
        }
        else if (checkL == 2 || checkR == 2)
        {
            S2_1.SetActive(false);
            S2_2.SetActive(true);
            S2_3.SetActive(false);
        }
        else if (checkL == 1 || checkR == 1)
        {
            S2_1.SetActive(true);
            S2_2.SetActive(false);
            S2_3.SetActive(false);
        }


    }

    void LowerArmMidline()
    {
        #region CROSSED MIDLINE LOWER ARM (L)
        // Crossing the midline is taken as a transverse angle of 45 or more and adds 1 in slot 1.
        // Either side lights the same box; it goes out when neither crosses.
        if (angleToInt(angleLowerArm_L_T.text) >= 45)
        {
            lowerArm_L_RULAscore[1] = 1;
            S2a_1.SetActive(true);
        }
        else
        {
            lowerArm_L_RULAscore[1] = 0;
        }
        #endregion

        #region CROSSED MIDLINE LOWER ARM (R)
        if (angleToInt(angleLowerArm_R_T.text) >= 45)
        {
            lowerArm_R_RULAscore[1] = 1;
            S2a_1.SetActive(true);

        }
        else
        {
            lowerArm_R_RULAscore[1] = 0;
        }
        #endregion

        // Each side's branch can only switch the shared marker on, so it is switched off here once
        // both slots are 0.
        if (lowerArm_L_RULAscore[1] == 0 && lowerArm_R_RULAscore[1] == 0)
        {
            S2a_1.SetActive(false);
        }
    }

    /// <summary>
    /// Extension is tested first. -5 or less gives 4, 20 or more gives 3, 10 to 19 gives 2, and the
    /// rest, including -4 to 9, gives 1. Example: 15 sets 2 and lights S9_2 only.
    /// </summary>
    void NeckPosition()
    {
        if (angleToInt(angleHead_S.text) <= -5)
        {
            head_RULAscore[0] = 4;
            S9_1.SetActive(false);
            S9_2.SetActive(false);
            S9_3.SetActive(false);
            S9_4.SetActive(true);
        }
        else if (angleToInt(angleHead_S.text) >= 20)
        {
            head_RULAscore[0] = 3;
            S9_1.SetActive(false);
            S9_2.SetActive(false);
            S9_3.SetActive(true);
            S9_4.SetActive(false);
        }
        else if (angleToInt(angleHead_S.text) >= 10)
        {
            head_RULAscore[0] = 2;
            S9_1.SetActive(false);
            S9_2.SetActive(true);
            S9_3.SetActive(false);
            S9_4.SetActive(false);
        }
        else
        {
            head_RULAscore[0] = 1;
            S9_1.SetActive(true);
            S9_2.SetActive(false);
            S9_3.SetActive(false);
            S9_4.SetActive(false);
        }
    }

    /// <summary>
    /// Slot 1 and marker S9a_1 are set in the same branch, so the sheet always matches the score.
    /// </summary>
    void NeckTwist()
    {
        // The transverse head angle adds 1 in slot 1 at 5 or more; below that the slot is cleared.
        if (angleToInt(angleHead_T.text) >= 5)
        {
            head_RULAscore[1] = 1;
            S9a_1.SetActive(true);
        }
        else
        {
            head_RULAscore[1] = 0;
            S9a_1.SetActive(false);
        }
    }

    /// <summary>
    /// Slot 2 is independent of slot 1, so a head that is both twisted and bent adds 2 to its
    /// position score.
    /// </summary>
    void NeckBend()
    {
        // The frontal head angle adds 1 in slot 2 at 5 or more; below that the slot is cleared.
        if (angleToInt(angleHead_F.text) >= 5)
        {
            head_RULAscore[2] = 1;
            S9a_2.SetActive(true);

        }
        else
        {
            head_RULAscore[2] = 0;
            S9a_2.SetActive(false);
        }
    }

    /// <summary>
    /// Bands on the _S torso angle: 60 or more gives 4, 20 to 59 gives 3, 5 to 19 gives 2, and
    /// anything lower, including negatives, gives 1. Example: 30 sets 3 and lights S10_3.
    /// </summary>
    void TrunkPosition()
    {

        if (angleToInt(angleTorso_S.text) >= 60)
        {
            trunk_RULAscore[0] = 4;
            S10_1.SetActive(false);
            S10_2.SetActive(false);
            S10_3.SetActive(false);
            S10_4.SetActive(true);
        }
        else if (angleToInt(angleTorso_S.text) >= 20)
        {
            trunk_RULAscore[0] = 3;
            S10_1.SetActive(false);
            S10_2.SetActive(false);
            S10_3.SetActive(true);
            S10_4.SetActive(false);
        }
        else if (angleToInt(angleTorso_S.text) >= 5)
        {
            trunk_RULAscore[0] = 2;
            S10_1.SetActive(false);
            S10_2.SetActive(true);
            S10_3.SetActive(false);
            S10_4.SetActive(false);
        }
        else
        {
            trunk_RULAscore[0] = 1;
            S10_1.SetActive(true);
            S10_2.SetActive(false);
            S10_3.SetActive(false);
            S10_4.SetActive(false);
        }
    }

    void TrunkTwist()
    {
        // Twist adds 1 at 10 degrees or more, a higher threshold than the neck's 5; less clears it.
        if (angleToInt(angleTorso_T.text) >= 10)
        {
            trunk_RULAscore[1] = 1;
            S10a_1.SetActive(true);
        }
        else
        {
            trunk_RULAscore[1] = 0;
            S10a_1.SetActive(false);
        }
    }

    /// <summary>
    /// Together with TrunkTwist this can raise the trunk sum to at most 4 + 1 + 1 = 6, which is the
    /// largest first index TableB accepts.
    /// </summary>
    void TrunkBend()
    {
        // The frontal torso angle adds 1 in slot 2 at 10 or more; below that the slot is cleared.
        if (angleToInt(angleTorso_F.text) >= 10)
        {
            trunk_RULAscore[2] = 1;
            S10a_2.SetActive(true);
        }
        else
        {
            trunk_RULAscore[2] = 0;
            S10a_2.SetActive(false);
        }
    }

    /// <summary>
    /// Writes slot 2 of each upper arm array. Update only sums this slot, so a change takes effect
    /// on the next frame after this method runs, and the value stays until it runs again.
    /// </summary>
    public void RaisedShoulder()
    {
        #region RAISED SHOULDERS
        if (raisedShoulders_L.isOn == true)
        {
            upperArm_L_RULAscore[2] = 1;
        }
        else
        {
            upperArm_L_RULAscore[2] = 0;
        }
        if (raisedShoulders_R.isOn == true)
        {
            upperArm_R_RULAscore[2] = 1;
        }
        else
        {
            upperArm_R_RULAscore[2] = 0;
        }
        #endregion
        if (raisedShoulders_R.isOn == true || raisedShoulders_L.isOn == true)
        {
            S1a_1.SetActive(true);
        }
        else
        {
            S1a_1.SetActive(false);
        }
    }

    /// <summary>
    /// A supported arm subtracts 1 through slot 3. With a base score of 1 the sum becomes 0, which
    /// Update scores as 1.
    /// </summary>
    public void ArmSupported_L()
    {
        #region SUPPORTED ARM (L)
        if (armSupported_L.isOn == true)
        {
            upperArm_L_RULAscore[3] = -1;
        }
        else
        {
            upperArm_L_RULAscore[3] = 0;
        }
        #endregion

    }

    /// <summary>
    /// Mirrors ArmSupported_L on the right side through slot 3, with the same floor of 1 applied in
    /// Update.
    /// </summary>
    public void ArmSupported_R()
    {
        #region SUPPORTED ARM (R)
        if (armSupported_R.isOn == true)
        {
            upperArm_R_RULAscore[3] = -1;
            Debug.Log("IsOn");
        }
        else
        {
            upperArm_R_RULAscore[3] = 0;
            Debug.Log("IsOff");
        }
        #endregion
    }

    /// <summary>
    /// Dropdown indices 0 to 3 map to scores 1 to 4. Any other index leaves slot 0 unchanged, and
    /// that slot starts at the array default 0.
    /// </summary>
    void WristsPosition()
    {
        #region WRIST POSITION (R)
        switch (wristPosition_R.value)
        {
            case 0:
                wrist_R_RULAscore[0] = 1;
                break;
            case 1:
                wrist_R_RULAscore[0] = 2;
                break;
            case 2:
                wrist_R_RULAscore[0] = 3;
                break;
            case 3:
                wrist_R_RULAscore[0] = 4;
                break;
        }

        #endregion

        #region WRIST POSITION (L)
        switch (wristPosition_L.value)
        {
            case 0:
                wrist_L_RULAscore[0] = 1;
                break;
            case 1:
                wrist_L_RULAscore[0] = 2;
                break;
            case 2:
                wrist_L_RULAscore[0] = 3;
                break;
            case 3:
                wrist_L_RULAscore[0] = 4;
                break;
        }

        #endregion

        // The highest score on either side picks the box, tested from 4 down to 1.
        if (wrist_R_RULAscore[0] == 4 || wrist_L_RULAscore[0] == 4)
        {
            S3_1.SetActive(false);
            S3_2.SetActive(false);
            S3_3.SetActive(false);
            S3_4.SetActive(true);
        }
        else if (wrist_R_RULAscore[0] == 3 || wrist_L_RULAscore[0] == 3)
        {
            S3_1.SetActive(false);
            S3_2.SetActive(false);
            S3_3.SetActive(true);
            S3_4.SetActive(false);
        }
        else if (wrist_R_RULAscore[0] == 2 || wrist_L_RULAscore[0] == 2)
        {
            S3_1.SetActive(false);
            S3_2.SetActive(true);
            S3_3.SetActive(false);
            S3_4.SetActive(false);
        }
        else if (wrist_R_RULAscore[0] == 1 || wrist_L_RULAscore[0] == 1)
        {
            S3_1.SetActive(true);
            S3_2.SetActive(false);
            S3_3.SetActive(false);
            S3_4.SetActive(false);
        }
        else
        {
            // Reached only when neither side's slot 0 is 1 to 4, e.g. both still 0 before any
            // valid dropdown value; all four markers are cleared.
            S3_1.SetActive(false);
            S3_2.SetActive(false);
            S3_3.SetActive(false);
            S3_4.SetActive(false);
        }


    }

    /// <summary>
    /// Slot 1 adds 1 per bent wrist. With position 4 the sum reaches 5, which TableA clamps to 4.
    /// </summary>
    void WristsBent()
    {
        #region BENT WRIST (R)
        if (wristBend_R.isOn)
        {
            wrist_R_RULAscore[1] = 1;
        }
        else
        {
            wrist_R_RULAscore[1] = 0;
        }
        #endregion

        #region BENT WRIST (L)
        if (wristBend_L.isOn)
        {
            wrist_L_RULAscore[1] = 1;
        }
        else
        {
            wrist_L_RULAscore[1] = 0;
        }
        #endregion
        if (wrist_R_RULAscore[1] == 1 || wrist_L_RULAscore[1] == 1)
        {
            S3a_1.SetActive(true);
        }
        else
        {
            S3a_1.SetActive(false);
        }
    }

    /// <summary>
    /// Index 0 scores 1 and index 1 scores 2. Other indices leave slot 0 unchanged, so it can stay
    /// at the default 0 and make TableA return 0.
    /// </summary>
    void WristsTwist()
    {
        #region WRIST TWIST (R)
        switch (wristTwist_R.value)
        {
            case 0:
                wristTwist_R_RULAscore[0] = 1;
                break;
            case 1:
                wristTwist_R_RULAscore[0] = 2;
                break;
        }

        #endregion

        #region WRIST TWIST (L)
        switch (wristTwist_L.value)
        {
            case 0:
                wristTwist_L_RULAscore[0] = 1;
                break;
            case 1:
                wristTwist_L_RULAscore[0] = 2;
                break;
        }
        #endregion

        // A twist score of 2 on either side wins over 1.
        if (wristTwist_R_RULAscore[0] == 2 || wristTwist_L_RULAscore[0] == 2)
        {
            S4_1.SetActive(false);
            S4_2.SetActive(true);

        }
        else if (wristTwist_R_RULAscore[0] == 1 || wristTwist_L_RULAscore[0] == 1)
        {
            S4_1.SetActive(true);
            S4_2.SetActive(false);
        }
        else
        {
            S4_1.SetActive(false);
            S4_2.SetActive(false);
        }
    }

    /// <summary>
    /// Options 1 and 2 both score 1 and light S6_1, while option 0 scores 0 and clears it. Any
    /// other index leaves both the slot and the marker untouched.
    /// </summary>
    void MuscleUse_A()
    {
        switch (muscleUse_A.value)
        {
            case 0:
                muscleUse_A_RULAscore[0] = 0;
                S6_1.SetActive(false);
                break;
            case 1:
                muscleUse_A_RULAscore[0] = 1;
                S6_1.SetActive(true);

                break;

            case 2:
                muscleUse_A_RULAscore[0] = 1;
                S6_1.SetActive(true);

                break;
        }
    }
    /// <summary>
    /// Same mapping as MuscleUse_A, with marker S13_1 for group B.
    /// </summary>
    void MuscleUse_B()
    {
        switch (muscleUse_B.value)
        {
            case 0:
                muscleUse_B_RULAscore[0] = 0;
                S13_1.SetActive(false);
                break;
            case 1:
                muscleUse_B_RULAscore[0] = 1;
                S13_1.SetActive(true);
                break;

            case 2:
                muscleUse_B_RULAscore[0] = 1;
                S13_1.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Index 0 scores 0 with no marker, index 1 also scores 0 but lights S7_1, and indices 2, 3 and
    /// 4 score 1, 2 and 3. The marker therefore separates two options that add nothing to the
    /// score.
    /// </summary>
    void ForcelLoad_A()
    {
        switch (forceLoad_A.value)
        {
            case 0:
                forceLoad_A_RULAscore[0] = 0;
                S7_1.SetActive(false);
                S7_2.SetActive(false);
                S7_3.SetActive(false);
                S7_4.SetActive(false);
                break;
            case 1:
                forceLoad_A_RULAscore[0] = 0;
                S7_1.SetActive(true);
                S7_2.SetActive(false);
                S7_3.SetActive(false);
                S7_4.SetActive(false);
                break;

            case 2:
                forceLoad_A_RULAscore[0] = 1;
                S7_1.SetActive(false);
                S7_2.SetActive(true);
                S7_3.SetActive(false);
                S7_4.SetActive(false);
                break;
            case 3:
                forceLoad_A_RULAscore[0] = 2;
                S7_1.SetActive(false);
                S7_2.SetActive(false);
                S7_3.SetActive(true);
                S7_4.SetActive(false);
                break;
            case 4:
                forceLoad_A_RULAscore[0] = 3;
                S7_1.SetActive(false);
                S7_2.SetActive(false);
                S7_3.SetActive(false);
                S7_4.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Same mapping as ForcelLoad_A, driving markers S14_1 to S14_4 for group B.
    /// </summary>
    void ForcelLoad_B()
    {
        switch (forceLoad_B.value)
        {
            case 0:
                forceLoad_B_RULAscore[0] = 0;
                S14_1.SetActive(false);
                S14_2.SetActive(false);
                S14_3.SetActive(false);
                S14_4.SetActive(false);
                break;
            case 1:
                forceLoad_B_RULAscore[0] = 0;
                S14_1.SetActive(true);
                S14_2.SetActive(false);
                S14_3.SetActive(false);
                S14_4.SetActive(false);
                break;

            case 2:
                forceLoad_B_RULAscore[0] = 1;
                S14_1.SetActive(false);
                S14_2.SetActive(true);
                S14_3.SetActive(false);
                S14_4.SetActive(false);
                break;
            case 3:
                forceLoad_B_RULAscore[0] = 2;
                S14_1.SetActive(false);
                S14_2.SetActive(false);
                S14_3.SetActive(true);
                S14_4.SetActive(false);
                break;
            case 4:
                forceLoad_B_RULAscore[0] = 3;
                S14_1.SetActive(false);
                S14_2.SetActive(false);
                S14_3.SetActive(false);
                S14_4.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Supported scores 1 and unsupported scores 2 on each side. Only with both legs supported is
    /// S11_1 lit instead of S11_2, as the worse leg is scored.
    /// </summary>
    public void LegSupported()
    {
        #region LEG SUPPORTED (L)
        // Slot 0 is 1 for a supported leg and 2 otherwise, so the worse-side leg input to TableB
        // is always 1 or 2 once this has run.
        if (legSupported_L.isOn == true)
        {
            leg_L_RULAscore[0] = 1;

        }
        else
        {
            leg_L_RULAscore[0] = 2;
        }
        #endregion

        #region LEG SUPPORTED (R)
        if (legSupported_R.isOn == true)
        {
            leg_R_RULAscore[0] = 1;

        }


        else
        {
            leg_R_RULAscore[0] = 2;
        }
        #endregion

        // The supported marker needs both legs supported, because Update scores the worse leg.
        if (legSupported_L.isOn == true && legSupported_R.isOn == true)
        {
            S11_1.SetActive(true);
            S11_2.SetActive(false);
        }
        else
        {
            S11_1.SetActive(false);
            S11_2.SetActive(true);
        }
    }

    #region RULA CODE
    /// <summary>
    /// Looks up a 6 by 3 by 4 by 2 table with 1-based scores shifted to 0-based indices. The upper
    /// arm can reach 4 + 1 + 1 = 6 and the lower arm 2 + 1 = 3. The wrist is clamped to 4 below,
    /// and the twist is 1 or 2. Example: 2, 1, 3, 2 reads table[1,0,2,1], which is 4.
    /// </summary>
    public static int TableA(int upperArm_L, int lowerArm_L, int wrist_L, int wristTwist_L)
    {
        // A zero input returns 0 rather than indexing at -1.
        if (upperArm_L == 0 || lowerArm_L == 0 || wrist_L == 0 || wristTwist_L == 0)
        {
            return 0;
        }

        // Example: wrist position 4 plus a bent wrist sums to 5, which is cut to 4 so the third
        // index stays within 0 to 3.
        if (wrist_L > 4)
        {
            wrist_L = 4;
        }

        int i = upperArm_L - 1;
        int j = lowerArm_L - 1;
        int k = wrist_L - 1;
        int l = wristTwist_L - 1;

        // Outer blocks are upper arm 1 to 6, the rows inside them are lower arm 1 to 3, the pairs
        // are wrist 1 to 4, and each pair holds twist 1 and 2. The array is rebuilt on every call.
        int[,,,] table = new int[,,,]
        {
            {
                { { 1, 2 }, { 2, 2 }, { 2, 3 }, { 3, 3 } },
                { { 2, 2 }, { 2, 2 }, { 3, 3 }, { 3, 3 } },
                { { 2, 3 }, { 3, 3 }, { 3, 3 }, { 4, 4 } }
            },
            {
                { { 2, 3 }, { 3, 3 }, { 3, 4 }, { 4, 4 } },
                { { 3, 3 }, { 3, 3 }, { 3, 4 }, { 4, 4 } },
                { { 3, 4 }, { 4, 4 }, { 4, 4 }, { 5, 5 } }
            },
            {
                { { 3, 3 }, { 4, 4 }, { 4, 4 }, { 5, 5 } },
                { { 3, 4 }, { 4, 4 }, { 4, 4 }, { 5, 5 } },
                { { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 } }
            },
            {
                { { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 } },
                { { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 } },
                { { 4, 4 }, { 4, 5 }, { 5, 5 }, { 6, 6 } }
            },
            {
                { { 5, 5 }, { 5, 5 }, { 5, 6 }, { 6, 7 } },
                { { 5, 6 }, { 6, 6 }, { 6, 7 }, { 7, 7 } },
                { { 6, 6 }, { 6, 7 }, { 7, 7 }, { 7, 8 } }
            },
            {
                { { 7, 7 }, { 7, 7 }, { 7, 8 }, { 8, 9 } },
                { { 8, 8 }, { 8, 8 }, { 8, 9 }, { 9, 9 } },
                { { 9, 9 }, { 9, 9 }, { 9, 9 }, { 9, 9 } }
            }
        };

        return table[i, j, k, l];
    }

    /// <summary>
    /// Looks up a 6 by 6 by 2 table, where the first index is the neck sum, the second the trunk
    /// sum and the third the leg score. Each input is shifted to 0-based and any zero input returns
    /// 0. Example: neck 1, trunk 1, leg 1 reads table[0,0,0], which is 1.
    /// </summary>
    public static int TableB(int head_Trunk, int trunk, int leg)
    {
        if (head_Trunk == 0 || trunk == 0 || leg == 0)
        {
            return 0;
        }

        int i = head_Trunk - 1;
        int j = trunk - 1;
        int k = leg - 1;

        int[,,] table = new int[,,]
        {
            { { 1, 3 }, { 2, 3 }, { 3, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 } },
            { { 2, 3 }, { 2, 3 }, { 4, 5 }, { 5, 5 }, { 6, 7 }, { 7, 7 } },
            { { 3, 3 }, { 3, 4 }, { 4, 5 }, { 5, 6 }, { 6, 7 }, { 7, 7 } },
            { { 5, 5 }, { 5, 6 }, { 6, 7 }, { 7, 7 }, { 7, 7 }, { 8, 8 } },
            { { 7, 7 }, { 7, 7 }, { 7, 8 }, { 8, 8 }, { 8, 8 }, { 8, 8 } },
            { { 8, 8 }, { 8, 8 }, { 8, 8 }, { 8, 9 }, { 9, 9 }, { 9, 9 } }
        };

        return table[i, j, k];
    }

    /// <summary>
    /// Clamps the wrist-arm score to 8 and the neck-trunk-leg score to 7, the table's row and
    /// column counts, then indexes 1-based. Example: 10 and 9 become 8 and 7 and read 7.
    /// </summary>
    public static int TableC(int wristArm_Score, int neckTrunkLeg_Score)
    {
        if (wristArm_Score == 0 || neckTrunkLeg_Score == 0)
        {
            return 0;
        }

        if (wristArm_Score > 8)
        {
            wristArm_Score = 8;
        }
        if (neckTrunkLeg_Score > 7)
        {
            neckTrunkLeg_Score = 7;
        }

        int[,] table = new int[,]
        {
            { 1, 2, 3, 3, 4, 5, 5 },
            { 2, 2, 3, 4, 4, 5, 5 },
            { 3, 3, 3, 4, 4, 5, 6 },
            { 3, 3, 3, 4, 5, 6, 6 },
            { 4, 4, 4, 5, 6, 7, 7 },
            { 4, 4, 5, 6, 6, 7, 7 },
            { 5, 5, 6, 6, 7, 7, 7 },
            { 5, 5, 6, 7, 7, 7, 7 }
        };

        return table[wristArm_Score - 1, neckTrunkLeg_Score - 1];
    }

    #endregion

    #region Angle 2 Int
    /// <summary>
    /// Drops the last character of the text before parsing, so a value followed by one unit
    /// character, such as 45 or -10 with a trailing symbol, yields 45 or -10. A decimal such as
    /// 12.5 fails int parsing and yields 0, which falls in the neutral band for upper arm, neck and
    /// trunk, and in the 0 to 59 band for the lower arm.
    /// </summary>
    public int angleToInt(string angle)
    {
        string cleanedString = angle.Remove(angle.Length - 1);

        if (int.TryParse(cleanedString, out int parsedInt))
        {
            return parsedInt;
        }
        else
        {
            // Returns 0 if angle could not be parsed to int.
            Debug.Log("Parse Angle Error");
            return 0;
        }
    }
    #endregion
}
