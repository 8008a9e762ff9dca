/*
 * Scores a RULA posture assessment each frame from on-screen angle readouts and form controls, and
 * shows the scores on a panel and on an assessment sheet with red marker objects. Update first
 * runs the posture checks, which read angle texts through angleToInt and write into per-part slot
 * arrays. It then sums those slots, takes the worse of left and right, and passes the results
 * through TableA, TableB and TableC to reach the final score. Angle checks change a slot only once
 * their FrameCounter, fed ParseCSV.frame, reports enough elapsed frames, and the upper arm, neck
 * and trunk position slots only move upward. The public toggle handlers write their slots only
 * when something calls them; Update never does.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity drives everything here: Start runs once, Update runs every frame, and the public handlers
/// run whenever something calls them. The serialized references are used directly with no null
/// checks, so each must be assigned in the Inspector or its first use throws.
/// </summary>
public class RULA_Sequence : MonoBehaviour
{
    /// <summary>
    /// Filled once in Start with the local date as year-month-day.
    /// </summary>
    [Header("Others")]
    [SerializeField] TMP_Text date;

    /// <summary>
    /// Each angle text is read through angleToInt, which drops the last character and parses the
    /// rest as an integer, so a text such as "45°" reads as 45 and "12.5°" reads as 0. The _S texts
    /// drive the position bands, the upper-arm _F texts the abduction check, the lower-arm _T texts
    /// the midline check, and the head and torso _F and _T texts the bend and twist additions.
    /// </summary>
    [Header("Angles")]
    [SerializeField] private TMP_Text angleHead_F;
    [SerializeField] private TMP_Text angleHead_S;
    [SerializeField] private TMP_Text angleHead_T;
    [SerializeField] private TMP_Text angleTorso_F;
    [SerializeField] private TMP_Text angleTorso_S;
    [SerializeField] private TMP_Text angleTorso_T;
    [SerializeField] private TMP_Text angleUpperArm_R_F;
    [SerializeField] private TMP_Text angleUpperArm_R_S;
    [SerializeField] private TMP_Text angleUpperArm_L_F;
    [SerializeField] private TMP_Text angleUpperArm_L_S;
    [SerializeField] private TMP_Text angleLowerArm_R_S;
    [SerializeField] private TMP_Text angleLowerArm_L_S;
    [SerializeField] private TMP_Text angleLowerArm_R_T;
    [SerializeField] private TMP_Text angleLowerArm_L_T;

    /// <summary>
    /// These toggles are read only inside RaisedShoulder, ArmSupported_L and ArmSupported_R; Update
    /// never polls them, so their slots change only when those handlers run.
    /// </summary>
    [Header("Toggles")]
    [SerializeField] Toggle raisedShoulders_R;
    [SerializeField] Toggle raisedShoulders_L;
    [SerializeField] Toggle armSupported_R;
    [SerializeField] Toggle armSupported_L;

    /// <summary>
    /// Read every frame. WristsPosition maps dropdown values 0 to 3 to wrist scores 1 to 4, and
    /// WristsTwist maps 0 and 1 to twist scores 1 and 2; any other value leaves the previous slot
    /// value in place.
    /// </summary>
    [Header("Wrists Toggles")]
    [SerializeField] TMP_Dropdown wristPosition_R;
    [SerializeField] TMP_Dropdown wristPosition_L;
    [SerializeField] Toggle wristBend_R;
    [SerializeField] Toggle wristBend_L;
    [SerializeField] TMP_Dropdown wristTwist_R;
    [SerializeField] TMP_Dropdown wristTwist_L;

    /// <summary>
    /// The A pair is added to the TableA result to form the wrist/arm score, and the B pair to the
    /// TableB result to form the neck/trunk/leg score; only slot 0 of their arrays is used.
    /// </summary>
    [Header("Muscle Use / Force / Load")]
    [SerializeField] TMP_Dropdown muscleUse_A;
    [SerializeField] TMP_Dropdown forceLoad_A;
    [SerializeField] TMP_Dropdown muscleUse_B;
    [SerializeField] TMP_Dropdown forceLoad_B;

    /// <summary>
    /// Read only by LegSupported; until it runs, Start leaves both legs at score 2.
    /// </summary>
    [Header("Leg Toggles")]
    [SerializeField] Toggle legSupported_R;
    [SerializeField] Toggle legSupported_L;

    /// <summary>
    /// Rewritten every Update. Arms, head, trunk and legs show the sum of their slot array for one
    /// side, and each wrist text shows wrist plus wrist twist for that side.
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

    /// <summary>
    /// Shows the values on the path to the wrist/arm score: the worse-side inputs to TableA, its
    /// result, the muscle use and force/load additions, and their total.
    /// </summary>
    [Header("RULA ASSESSMENT SHEET A")]
    [SerializeField] TMP_Text upperArmScore_SHEET;
    [SerializeField] TMP_Text lowerArmScore_SHEET;
    [SerializeField] TMP_Text wristTwistScore_SHEET;
    [SerializeField] TMP_Text wristScore_SHEET;
    [SerializeField] TMP_Text postureA_SHEET;
    [SerializeField] TMP_Text muscleUseA_SHEET;
    [SerializeField] TMP_Text forceLoadA_SHEET;
    [SerializeField] TMP_Text wristArmScore_SHEET;

    /// <summary>
    /// Shows the neck, trunk and leg inputs to TableB, its result, the B additions, their total and
    /// the final TableC score.
    /// </summary>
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
    /// Marker objects on the sheet. In most groups the code turns one marker on and its siblings
    /// off in the same call, so the group shows a single choice. S1a_2, S2a_1, S9a_1, S9a_2, S10a_1
    /// and S10a_2 are only ever switched on.
    /// </summary>
    [Header("RULA SHEET RED POINTS STEP 1")]
    [SerializeField] GameObject S1_1; [SerializeField] GameObject S1_2;
    [SerializeField] GameObject S1_3; [SerializeField] GameObject S1_4;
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

    /* EDITABLE FIELDS END HERE */

    int[] upperArm_L_RULAscore = new int[5];
    /// <summary>
    /// Each array holds five ints whose Sum is that side's part score. For the upper arm, slot 0 is
    /// the angle band, 1 abduction, 2 a raised shoulder and 3 arm support (-1). The lower arm uses
    /// 0 for the band and 1 for midline, the wrist 0 for position and 1 for a bend, and head and
    /// trunk 0 for position, 1 for twist and 2 for bend. Example: upper arm band 3 with abduction
    /// and support sums to 3 + 1 - 1 = 3.
    /// </summary>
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
    /// Worse-side values that Update recomputes from the slot arrays before showing them on the
    /// sheet.
    /// </summary>
    int upperArm_RULAscore;
    int lowerArm_RULAscore;
    int wrist_RULAscore;
    int wristTwist_RULAscore;
    int wristArmScore;
    int neckTrunkLegScore;

    /// <summary>
    /// One counter per timed check. In the banded checks the same counter is passed to
    /// CheckConditionAndUpdate once for each band tested in that frame, with the current
    /// ParseCSV.frame and that band's condition. It is reset after its check changes a score.
    /// </summary>
    FrameCounter angleUpperArm_L_FrameCounter = new FrameCounter();
    FrameCounter angleUpperArm_R_FrameCounter = new FrameCounter();
    FrameCounter abduction_L_FrameCounter = new FrameCounter();
    FrameCounter abduction_R_FrameCounter = new FrameCounter();
    FrameCounter angleLowerArm_L_FrameCounter = new FrameCounter();
    FrameCounter angleLowerArm_R_FrameCounter = new FrameCounter();
    FrameCounter angleLowerArmMidline_L_FrameCounter = new FrameCounter();
    FrameCounter angleLowerArmMidline_R_FrameCounter = new FrameCounter();
    FrameCounter angleNeckPosition_FrameCounter = new FrameCounter();
    FrameCounter neckTwisted_FrameCounter = new FrameCounter();
    FrameCounter neckBending_FrameCounter = new FrameCounter();
    FrameCounter trunkPosition_FrameCounter = new FrameCounter();
    FrameCounter trunkTwist_FrameCounter = new FrameCounter();
    FrameCounter trunkBend_FrameCounter = new FrameCounter();

    /// <summary>
    /// Seeds the position slots at 1, so TableA and TableB get nonzero inputs before any posture
    /// has been held long enough and the upward-only band checks start from the lowest band. Legs
    /// start at 2, the score LegSupported gives an unsupported leg.
    /// </summary>
    private void Start()
    {
        upperArm_L_RULAscore[0] = 1;
        upperArm_R_RULAscore[0] = 1;
        lowerArm_L_RULAscore[0] = 1;
        lowerArm_R_RULAscore[0] = 1;
        head_RULAscore[0] = 1;
        trunk_RULAscore[0] = 1;
        leg_R_RULAscore[0] = 2;
        leg_L_RULAscore[0] = 2;
        // Uses the local clock with a fixed year-month-day pattern.
        date.text = System.DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Runs in two phases each frame. The posture methods first write this frame's slot values,
    /// then the sums, table lookups and texts are computed from them. Moving the text or table code
    /// above the posture calls would show the previous frame's values.
    /// </summary>
    void Update()
    {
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
        // Unlike the timed angle checks above, these read their dropdowns directly, so a change
        // takes effect in the same frame.
        MuscleUse_A();
        MuscleUse_B();
        ForcelLoad_A();
        ForcelLoad_B();

        // Panel values are raw per-side sums. A supported arm with band score 1 shows 0 here, even
        // though the sheet and TableA use at least 1.
        upperArm_L_RULAscore_Text.text = upperArm_L_RULAscore.Sum().ToString();
        upperArm_R_RULAscore_Text.text = upperArm_R_RULAscore.Sum().ToString();
        lowerArm_L_RULAscore_Text.text = lowerArm_L_RULAscore.Sum().ToString();
        lowerArm_R_RULAscore_Text.text = lowerArm_R_RULAscore.Sum().ToString();
        // Each wrist text adds position, bend and twist. Example: position 2, bent and twist 2
        // show 2 + 1 + 2 = 5, while TableA receives wrist and twist as separate inputs.
        wrist_R_RULAscore_Text.text = (wrist_R_RULAscore.Sum() + wristTwist_R_RULAscore.Sum()).ToString();
        wrist_L_RULAscore_Text.text = (wrist_L_RULAscore.Sum() + wristTwist_L_RULAscore.Sum()).ToString();

        // The worse side drives the lookup; e.g. left upper arm 2 and right 4 gives 4. A supported
        // arm in the lowest band sums to 0, but the upper arm scores at least 1.
        upperArm_RULAscore = Mathf.Max(1, Mathf.Max(upperArm_L_RULAscore.Sum(), upperArm_R_RULAscore.Sum()));
        // Lower arm, wrist and twist take the worse side with no floor. Lower arm slot 0 starts at
        // 1 and is only ever set to 1 or 2.
        lowerArm_RULAscore = Mathf.Max(lowerArm_L_RULAscore.Sum(), lowerArm_R_RULAscore.Sum());
        wrist_RULAscore = Mathf.Max(wrist_R_RULAscore.Sum(), wrist_L_RULAscore.Sum());
        wristTwist_RULAscore = Mathf.Max(wristTwist_L_RULAscore.Sum(), wristTwist_R_RULAscore.Sum());
        // Any zero input makes TableA return 0. The floor above and the seeded slots keep the arm
        // inputs at 1 or more; the wrist inputs are 0 only if their dropdown value has never
        // matched a case.
        int postureA = TableA(upperArm_RULAscore, lowerArm_RULAscore, wrist_RULAscore, wristTwist_RULAscore);
        // Example: postureA 4, muscle use 1 and force/load 2 give 7. TableC later clamps this
        // total to at most 8.
        wristArmScore = postureA + muscleUse_A_RULAscore[0] + forceLoad_A_RULAscore[0];

        head_RULAscore_Text.text = head_RULAscore.Sum().ToString();
        trunk_RULAscore_Text.text = trunk_RULAscore.Sum().ToString();
        leg_L_RULAscore_Text.text = leg_L_RULAscore.Sum().ToString();
        leg_R_RULAscore_Text.text = leg_R_RULAscore.Sum().ToString();

        // The leg input is the worse leg, read from slot 0 only. Head and trunk sums reach at most
        // 6 (position 4 plus twist and bend), which is the last row and column of TableB.
        int postureB = TableB(head_RULAscore.Sum(), trunk_RULAscore.Sum(), Mathf.Max(leg_L_RULAscore[0], leg_R_RULAscore[0]));
        neckTrunkLegScore = postureB + muscleUse_B_RULAscore[0] + forceLoad_B_RULAscore[0];

        // TableC returns 0 if either total is 0. That happens only when a posture table result and
        // both of its additions are all 0.
        int RULAScore = TableC(wristArmScore, neckTrunkLegScore);
        RULAScore_Text.text = RULAScore.ToString();

        upperArmScore_SHEET.text = upperArm_RULAscore.ToString();
        lowerArmScore_SHEET.text = lowerArm_RULAscore.ToString();
        wristTwistScore_SHEET.text = wristTwist_RULAscore.ToString();
        wristScore_SHEET.text = wrist_RULAscore.ToString();
        postureA_SHEET.text = postureA.ToString();
        // The raw muscle use and force/load additions sit next to the table results, so each total
        // can be checked by hand.
        muscleUseA_SHEET.text = muscleUse_A_RULAscore[0].ToString();
        forceLoadA_SHEET.text = forceLoad_A_RULAscore[0].ToString();
        wristArmScore_SHEET.text = wristArmScore.ToString();

        neckScore_SHEET.text = head_RULAscore.Sum().ToString();
        trunkScore_SHEET.text = trunk_RULAscore.Sum().ToString();
        legScore_SHEET.text = Mathf.Max(leg_L_RULAscore[0], leg_R_RULAscore[0]).ToString();
        postureB_SHEET.text = postureB.ToString();
        muscleUseB_SHEET.text = muscleUse_B_RULAscore[0].ToString();
        forceLoadB_SHEET.text = forceLoad_B_RULAscore[0].ToString();
        neckTrunkLegScore_SHEET.text = neckTrunkLegScore.ToString();
        RULAScore_SHEET.text = RULAScore.ToString();
    }

    /// <summary>
    /// Sorts each upper arm's _S angle into a band, testing the highest threshold first, and raises
    /// slot 0 to that band's score once the band's counter has run 120 frames. Slot 0 only moves
    /// up, so it keeps the worst band held long enough. The step locals record which band raised a
    /// score in this call. When none did, both stay 0 and the S1 markers are left as they were.
    /// </summary>
    void UpperArmsAngle()
    {
        int step1_L = 0;
        int step1_R = 0;

        //LEFT UPPER ARM
        if (angleUpperArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_L_S.text) >= 90))
        {
            // Reached while the angle is 90 or more. The slot is raised to 4 only if it was lower;
            // otherwise the counter is not reset here.
            if (angleUpperArm_L_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_L_RULAscore[0] < 4)
                {
                    upperArm_L_RULAscore[0] = 4;
                    step1_L = 5;
                    angleUpperArm_L_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_L_S.text) >= 45))
        {
            if (angleUpperArm_L_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_L_RULAscore[0] < 3)
                {
                    upperArm_L_RULAscore[0] = 3;
                    step1_L = 4;
                    angleUpperArm_L_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_L_S.text) >= 20))
        {
            // Example: an angle of 30 fails the 90 and 45 tests and lands here, so once 120 frames
            // have elapsed a slot at 1 rises to 2 with step 3.
            if (angleUpperArm_L_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_L_RULAscore[0] < 2)
                {
                    upperArm_L_RULAscore[0] = 2;
                    step1_L = 3;
                    angleUpperArm_L_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_L_S.text) <= -5))
        {
            // Extension to -5 or less scores 2, like the 20-to-44 band, but records step 2, so the
            // sheet marks a different S1 point for the same score.
            if (angleUpperArm_L_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_L_RULAscore[0] < 2)
                {
                    upperArm_L_RULAscore[0] = 2; 
                    step1_L = 2;
                    angleUpperArm_L_FrameCounter.Reset();
                }
            }
        }
        else
        {
            // Reached for angles from -4 to 19. Slot 0 is raised to 1 only when it is below 1, and
            // Start seeds it at 1.
            if (angleUpperArm_L_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_L_RULAscore[0] < 1)
                {
                    upperArm_L_RULAscore[0] = 1;
                    step1_L = 1;
                    angleUpperArm_L_FrameCounter.Reset();
                }
            }
        }

        //RIGHT UPPER ARM
        if (angleUpperArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_R_S.text) >= 90))
        {
            // The right arm repeats the left arm's bands, scores and steps with its own counter
            // and angle text.
            if (angleUpperArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_R_RULAscore[0] < 4)
                {
                    upperArm_R_RULAscore[0] = 4;
                    step1_R = 5;
                    angleUpperArm_R_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_R_S.text) >= 45))
        {
            if (angleUpperArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_R_RULAscore[0] < 3)
                {
                    upperArm_R_RULAscore[0] = 3;
                    step1_R = 4;
                    angleUpperArm_R_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_R_S.text) >= 20))
        {
            if (angleUpperArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_R_RULAscore[0] < 2)
                {
                    upperArm_R_RULAscore[0] = 2;
                    step1_R = 3;
                    angleUpperArm_R_FrameCounter.Reset();
                }
            }
        }
        else if (angleUpperArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_R_S.text) <= -5))
        {
            if (angleUpperArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_R_RULAscore[0] < 2)
                {
                    upperArm_R_RULAscore[0] = 2;
                    step1_R = 2;
                    angleUpperArm_R_FrameCounter.Reset();
                }
            }
        }
        else
        {
            if (angleUpperArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (upperArm_R_RULAscore[0] < 1)
                {
                    upperArm_R_RULAscore[0] = 1;
                    step1_R = 1;
                    angleUpperArm_R_FrameCounter.Reset();
                }
            }
        }

        //LEFT OR RIGHT UPPER ARM
        if (step1_L == 5 || step1_R == 5)
        {
            // The highest step on either side selects the marker. Example: left step 4 and right
            // step 2 turn on S1_4 alone. This compares steps, not stored scores, so it reflects
            // only raises made in this call.
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(true);
        }
        else if (step1_L == 4 || step1_R == 4)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(true);
            S1_5.SetActive(false);
        }
        else if (step1_L == 3 || step1_R == 3)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(false);
            S1_3.SetActive(true);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }
        else if (step1_L == 2 || step1_R == 2)
        {
            S1_1.SetActive(false);
            S1_2.SetActive(true);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }
        else if (step1_L == 1 || step1_R == 1)
        {
            S1_1.SetActive(true);
            S1_2.SetActive(false);
            S1_3.SetActive(false);
            S1_4.SetActive(false);
            S1_5.SetActive(false);
        }
    }

    /// <summary>
    /// Adds 1 to an upper arm through slot 1 once its _F angle has stayed at 60 or more long enough
    /// for that side's counter to report 480 frames. Nothing in this class writes slot 1 back to 0,
    /// so the addition stays for the rest of this component's life.
    /// </summary>
    void AdbuctedUpperArms()
    {
        //LEFT UPPER ARM
        if (abduction_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_L_F.text) >= 60))
        {
            if (abduction_L_FrameCounter.HasElapsedFrames(480))
            {
                upperArm_L_RULAscore[1] = 1;
                abduction_L_FrameCounter.Reset();
            }
        }

        //RIGHT UPPER ARM
        if (abduction_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleUpperArm_R_F.text) >= 60))
        {
            if (abduction_R_FrameCounter.HasElapsedFrames(480))
            {
                upperArm_R_RULAscore[1] = 1;
                abduction_R_FrameCounter.Reset();
            }
        }

        //LEFT OR RIGHT UPPER ARM
        if (upperArm_R_RULAscore[1] == 1 || upperArm_L_RULAscore[1] == 1)
        {
            // S1a_2 is only switched on, so it shows whether either side has been scored as
            // abducted.
            S1a_2.SetActive(true);
        }
    }

    /// <summary>
    /// Scores each lower arm's _S angle. Angles of 100 or more and from 0 to 59 set slot 0 to 2,
    /// and 60 to 99 sets 1 only while the slot is below 2. Because nothing here lowers a 2, a lower
    /// arm once scored 2 stays at 2. Negative angles match no branch and change no score.
    /// </summary>
    void LowerArmsAngle()
    {
        int step2_L = 0;
        int step2_R = 0;
        //LEFT LOWER ARM
        if (angleLowerArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_L_S.text) >= 100))
        {
            if (angleLowerArm_L_FrameCounter.HasElapsedFrames(120))
            {
                lowerArm_L_RULAscore[0] = 2;
                angleLowerArm_L_FrameCounter.Reset();
                step2_L = 3;
            }
        }
        else if (angleLowerArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_L_S.text) >= 60))
        {
            if (angleLowerArm_L_FrameCounter.HasElapsedFrames(120))
            {
                // Keeps an earlier 2. Example: after 110 degrees scored 2, a later 80 held for 120
                // frames leaves the slot at 2 and does not reset the counter.
                if(lowerArm_L_RULAscore[0] < 2)
                {
                    lowerArm_L_RULAscore[0] = 1;
                    angleLowerArm_L_FrameCounter.Reset();
                    step2_L = 1;
                }
            }
        }
        else if (angleLowerArm_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_L_S.text) >= 0))
        {
            if(angleLowerArm_L_FrameCounter.HasElapsedFrames(120))
            {
                lowerArm_L_RULAscore[0] = 2;
                angleLowerArm_L_FrameCounter.Reset();
                step2_L = 2;
            }
        }

        //RIGHT LOWER ARM
        if (angleLowerArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_R_S.text) >= 100))
        {
            if (angleLowerArm_R_FrameCounter.HasElapsedFrames(120))
            {
                lowerArm_R_RULAscore[0] = 2;
                angleLowerArm_R_FrameCounter.Reset();
                step2_R = 3;
            }
        }
        else if (angleLowerArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_R_S.text) >= 60))
        {
            if (angleLowerArm_R_FrameCounter.HasElapsedFrames(120))
            {
                if (lowerArm_R_RULAscore[0] < 2)
                {
                    lowerArm_R_RULAscore[0] = 1;
                    angleLowerArm_R_FrameCounter.Reset();
                    step2_R = 1;
                }
            }
        }
        else if (angleLowerArm_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_R_S.text) >= 0))
        {
            if (angleLowerArm_R_FrameCounter.HasElapsedFrames(120))
            {
                lowerArm_R_RULAscore[0] = 2;
                angleLowerArm_R_FrameCounter.Reset();
                step2_R = 2;
            }
        }

        // Priority follows the step values: 3 (100 or more) before 2 (0 to 59) before 1 (60 to
        // 99). With no change in this call, the S2 markers stay as they were.
        if (step2_L == 3 || step2_R == 3)
        {
            S2_1.SetActive(false);
            S2_2.SetActive(false);
            S2_3.SetActive(true);
        }
        else if (step2_L == 2 || step2_R == 2)
        {
            S2_1.SetActive(false);
            S2_2.SetActive(true);
            S2_3.SetActive(false);
        }
        else if (step2_L == 1 || step2_R == 1)
        {
            S2_1.SetActive(true);
            S2_2.SetActive(false);
            S2_3.SetActive(false);
        }
    }

    /// <summary>
    /// Adds 1 to a lower arm through slot 1 once its _T angle has been 45 or more for 480 frames on
    /// that side's counter. Either side turns on the shared S2a_1 marker, and slot 1 is never
    /// cleared in this class.
    /// </summary>
    void LowerArmMidline()
    {
        //LEFT ARM
        if (angleLowerArmMidline_L_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_L_T.text) >= 45))
        {
            if (angleLowerArmMidline_L_FrameCounter.HasElapsedFrames(480))
            {
                lowerArm_L_RULAscore[1] = 1;
                S2a_1.SetActive(true);
                angleLowerArmMidline_L_FrameCounter.Reset();
            }
        }

        //RIGHT ARM
        if (angleLowerArmMidline_R_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleLowerArm_R_T.text) >= 45))
        {
            if (angleLowerArmMidline_R_FrameCounter.HasElapsedFrames(480))
            {
                lowerArm_R_RULAscore[1] = 1;
                S2a_1.SetActive(true);
                angleLowerArmMidline_R_FrameCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Bands the head _S angle with a 480-frame wait: -5 or less scores 4 and is tested first, then
    /// 20 or more scores 3, then 10 or more scores 2. As with the upper arm, slot 0 only moves up,
    /// and each raise switches the S9 marker to the new band and resets the counter.
    /// </summary>
    void NeckPosition()
    {
        // The negative test comes first, so a head at -10 lands here and can score 4 without ever
        // crossing the 20 threshold.
        if (angleNeckPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleHead_S.text) <= -5))
        {
            if (angleNeckPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (head_RULAscore[0] < 4)
                {
                    head_RULAscore[0] = 4;
                    S9_1.SetActive(false);
                    S9_2.SetActive(false);
                    S9_3.SetActive(false);
                    S9_4.SetActive(true);
                    angleNeckPosition_FrameCounter.Reset();
                }
            }
        }
        else if (angleNeckPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleHead_S.text) >= 20))
        {
            if (angleNeckPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (head_RULAscore[0] < 3)
                {
                    head_RULAscore[0] = 3;
                    S9_1.SetActive(false);
                    S9_2.SetActive(false);
                    S9_3.SetActive(true);
                    S9_4.SetActive(false);
                    angleNeckPosition_FrameCounter.Reset();
                }
            }
        }
        else if (angleNeckPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleHead_S.text) >= 10))
        {
            // Example: an angle of 15 fails the first two tests and lands here, raising a slot at
            // 1 to 2 after 480 frames.
            if (angleNeckPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (head_RULAscore[0] < 2)
                {
                    head_RULAscore[0] = 2;
                    S9_1.SetActive(false);
                    S9_2.SetActive(true);
                    S9_3.SetActive(false);
                    S9_4.SetActive(false);
                    angleNeckPosition_FrameCounter.Reset();
                }
            }
        }
        else
        {
            if (angleNeckPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (head_RULAscore[0] < 0)
                {
                    head_RULAscore[0] = 1;
                    S9_1.SetActive(true);
                    S9_2.SetActive(false);
                    S9_3.SetActive(false);
                    S9_4.SetActive(false);
                    angleNeckPosition_FrameCounter.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Adds 1 through head slot 1 once the head _T angle has been 5 or more for 480 frames. Both
    /// the addition and the S9a_1 marker then stay.
    /// </summary>
    void NeckTwist()
    {
        if (neckTwisted_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleHead_T.text) >= 5))
        {
            if(neckTwisted_FrameCounter.HasElapsedFrames(480))
            {
                head_RULAscore[1] = 1;
                S9a_1.SetActive(true);
                neckTwisted_FrameCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Adds 1 through head slot 2 for a head _F angle of 5 or more held 480 frames. With position 3
    /// plus twist and bend, the head sum becomes 5.
    /// </summary>
    void NeckBend()
    {
        if(neckBending_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleHead_F.text) >= 5))
        {
            if(neckBending_FrameCounter.HasElapsedFrames(480))
            {
                head_RULAscore[2] = 1;
                S9a_2.SetActive(true);
                neckBending_FrameCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Uses the same upward-only scheme as NeckPosition over the torso _S angle: 60 or more scores
    /// 4, 20 to 59 scores 3, and 5 to 19 scores 2, each after 480 frames. Example: 30 held long
    /// enough raises a trunk at 2 to 3 and moves the marker from S10_2 to S10_3, and a later 10
    /// cannot lower it back.
    /// </summary>
    void TrunkPosition()
    {
        if (trunkPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleTorso_S.text) >= 60))
        {
            if (trunkPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (trunk_RULAscore[0] < 4)
                {
                    trunk_RULAscore[0] = 4;
                    S10_1.SetActive(false);
                    S10_2.SetActive(false);
                    S10_3.SetActive(false);
                    S10_4.SetActive(true);
                    trunkPosition_FrameCounter.Reset();
                }
            }
        }
        else if (trunkPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleTorso_S.text) >= 20))
        {
            if (trunkPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (trunk_RULAscore[0] < 3)
                {
                    trunk_RULAscore[0] = 3;
                    S10_1.SetActive(false);
                    S10_2.SetActive(false);
                    S10_3.SetActive(true);
                    S10_4.SetActive(false);
                    trunkPosition_FrameCounter.Reset();
                }
            }
        }
        else if (trunkPosition_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleTorso_S.text) >= 5))
        {
            if (trunkPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (trunk_RULAscore[0] < 2)
                {
                    trunk_RULAscore[0] = 2;
                    S10_1.SetActive(false);
                    S10_2.SetActive(true);
                    S10_3.SetActive(false);
                    S10_4.SetActive(false);
                    trunkPosition_FrameCounter.Reset();
                }
            }
        }
        else
        {
            if (trunkPosition_FrameCounter.HasElapsedFrames(480))
            {
                if (trunk_RULAscore[0] < 0)
                {
                    trunk_RULAscore[0] = 1;
                    S10_1.SetActive(true);
                    S10_2.SetActive(false);
                    S10_3.SetActive(false);
                    S10_4.SetActive(false);
                    trunkPosition_FrameCounter.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Adds 1 through trunk slot 1 for a torso _T angle of 10 or more held 480 frames; the
    /// threshold here is 10, not the head's 5.
    /// </summary>
    void TrunkTwist()
    {
        if (trunkTwist_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleTorso_T.text) >= 10))
        {
            if (trunkTwist_FrameCounter.HasElapsedFrames(480))
            {
                trunk_RULAscore[1] = 1;
                S10a_1.SetActive(true);
                trunkTwist_FrameCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Adds 1 through trunk slot 2 for a torso _F angle of 10 or more held 480 frames. The addition
    /// and S10a_2 then stay.
    /// </summary>
    void TrunkBend()
    {
        if (trunkBend_FrameCounter.CheckConditionAndUpdate(ParseCSV.frame, angleToInt(angleTorso_F.text) >= 10))
        {
            if (trunkBend_FrameCounter.HasElapsedFrames(480))
            {
                trunk_RULAscore[2] = 1;
                S10a_2.SetActive(true);
                trunkBend_FrameCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Public handler that Update does not call. It sets upper arm slot 2 to 1 or 0 from each
    /// side's toggle, so turning a toggle off removes the addition. S1a_1 follows whether either
    /// toggle is on.
    /// </summary>
    public void RaisedShoulder()
    {
        if (raisedShoulders_L.isOn)
        {
            upperArm_L_RULAscore[2] = 1;
        }
        else
        {
            upperArm_L_RULAscore[2] = 0;
        }

        if(raisedShoulders_R.isOn)
        {
            upperArm_R_RULAscore[2] = 1;
        }
        else
        {
            upperArm_R_RULAscore[2] = 0;
        }

        if (raisedShoulders_R.isOn || raisedShoulders_L.isOn)
        {
            S1a_1.SetActive(true);
        }
        else
        {
            S1a_1.SetActive(false);
        }
    }

    /// <summary>
    /// A supported arm subtracts 1 through slot 3. With an angle score of 1 and no other
    /// adjustment, the upper arm sums to 0, which Update scores as 1.
    /// </summary>
    public void ArmSupported_L()
    {
        if (armSupported_L.isOn)
        {
            upperArm_L_RULAscore[3] = -1;
        }
        else
        {
            upperArm_L_RULAscore[3] = 0;
        }
    }

    /// <summary>
    /// Mirrors ArmSupported_L for the right arm and also logs the new state to the Unity console.
    /// </summary>
    public void ArmSupported_R()
    {
        if (armSupported_R.isOn)
        {
            upperArm_R_RULAscore[3] = -1;
            Debug.Log("IsOn");
        }
        else
        {
            upperArm_R_RULAscore[3] = 0;
            Debug.Log("IsOff");
        }
    }

    /// <summary>
    /// Polled each frame from the dropdowns. The marker follows the higher position score of the
    /// two sides; for example, right 2 and left 3 show S3_3. If neither slot holds 1 to 4, all four
    /// S3 markers are hidden.
    /// </summary>
    void WristsPosition()
    {
        // Dropdown values outside 0 to 3 match no case and keep the previous score, which is 0
        // until a valid value has been seen.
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
            S3_1.SetActive(false);
            S3_2.SetActive(false);
            S3_3.SetActive(false);
            S3_4.SetActive(false);
        }
    }

    /// <summary>
    /// Slot 1 follows the bend toggles on every frame, adding 1 to that wrist's score before Update
    /// takes the worse side.
    /// </summary>
    void WristsBent()
    {
        if (wristBend_R.isOn)
        {
            wrist_R_RULAscore[1] = 1;
        }
        else
        {
            wrist_R_RULAscore[1] = 0;
        }

        if (wristBend_L.isOn)
        {
            wrist_L_RULAscore[1] = 1;
        }
        else
        {
            wrist_L_RULAscore[1] = 0;
        }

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
    /// Maps twist dropdown value 0 to 1 and value 1 to 2. The higher side picks the S4 marker, and
    /// TableA reads the worse side's twist score as its last index.
    /// </summary>
    void WristsTwist()
    {
        switch (wristTwist_R.value)
        {
            case 0:
                wristTwist_R_RULAscore[0] = 1;
                break;
            case 1:
                wristTwist_R_RULAscore[0] = 2;
                break;
        }

        switch (wristTwist_L.value)
        {
            case 0:
                wristTwist_L_RULAscore[0] = 1;
                break;
            case 1:
                wristTwist_L_RULAscore[0] = 2;
                break;
        }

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
    /// Values 1 and 2 both add 1 and show S6_1, while value 0 adds nothing and hides it. Any other
    /// value keeps the last score and marker.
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
    /// Uses the same mapping as MuscleUse_A, feeding the neck/trunk/leg total and the S13_1 marker.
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
    /// Maps dropdown values 0 to 4 onto additions 0, 0, 1, 2 and 3. Values 0 and 1 add the same
    /// amount but differ on the sheet: 0 hides all S7 markers, while 1 shows S7_1. Example: value 3
    /// adds 2 and shows only S7_3.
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
    /// Uses the same mapping as ForcelLoad_A, adding to the neck/trunk/leg total and driving the
    /// S14 markers.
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
    /// A supported leg scores 1 and an unsupported one 2. S11_1 shows only if both legs are
    /// supported, as Update scores the worse leg.
    /// </summary>
    public void LegSupported()
    {
        // Each leg's slot 0 is set outright from its toggle on every call, so a leg can go back
        // from 1 to 2.
        if (legSupported_L.isOn)
        {
            leg_L_RULAscore[0] = 1;
        }
        else
        {
            leg_L_RULAscore[0] = 2;
        }

        if (legSupported_R.isOn)
        {
            leg_R_RULAscore[0] = 1;
        }
        else
        {
            leg_R_RULAscore[0] = 2;
        }

        if (legSupported_L.isOn && legSupported_R.isOn)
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


    /// <summary>
    /// Looks up the wrist/arm posture score. Valid ranges are upper arm 1..6, lower arm 1..3, wrist
    /// 1..5 (clamped to 4) and wrist twist 1..2. Any zero returns 0, and other values past these
    /// ranges throw IndexOutOfRangeException. Example: upper arm 3, lower arm 2, wrist 1 and twist 2 read
    /// tableA[2,1,0,1] = 4.
    /// </summary>
    public static int TableA(int upperArm_RULAscore, int lowerArm_RULAscore, int wrist_RULAscore, int wristTwist_RULAscore)
    {
        if (upperArm_RULAscore == 0 || lowerArm_RULAscore == 0 || wrist_RULAscore == 0 || wristTwist_RULAscore == 0)
        {
            return 0;
        }

        // A wrist position of 4 plus the bent wrist +1 reaches 5, but the table has four wrist
        // columns.
        if (wrist_RULAscore > 4)
        {
            wrist_RULAscore = 4;
        }

        // Inputs are 1-based scores. The array is laid out as [upper arm 6][lower arm 3][wrist
        // 4][twist 2], and each pair in the literal holds the twist 1 and twist 2 results for one
        // wrist score.
        int upperArmIndex = upperArm_RULAscore - 1;
        int lowerArmIndex = lowerArm_RULAscore - 1;
        int wristIndex = wrist_RULAscore - 1;
        int wristTwistIndex = wristTwist_RULAscore - 1;

        // Define the multi-dimensional array
        int[,,,] tableA = new int[,,,]
        {
            // ARM 1
            {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 1, 2 }, { 2, 2 }, { 2, 3 }, { 3, 3 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 2, 2 }, { 2, 2 }, { 3, 3 }, { 3, 3 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 2, 3 }, { 3, 3 }, { 3, 3 }, { 4, 4 }
                }
            },
                // ARM 2
                {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 2, 3 }, { 3, 3 }, { 3, 4 }, { 4, 4 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 3, 3 }, { 3, 3 }, { 3, 4 }, { 4, 4 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 3, 4 }, { 4, 4 }, { 4, 4 }, { 5, 5 }
                }
            },
                // ARM 3
                {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 3, 3 }, { 4, 4 }, { 4, 4 }, { 5, 5 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 3, 4 }, { 4, 4 }, { 4, 4 }, { 5, 5 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 }
                }
            },
                // ARM 4
                {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 4, 4 }, { 4, 4 }, { 4, 5 }, { 5, 5 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 4, 4 }, { 4, 5 }, { 5, 5 }, { 6, 6 }
                }
            },
                // ARM 5
                {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 5, 5 }, { 5, 5 }, { 5, 6 }, { 6, 7 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 5, 6 }, { 6, 6 }, { 6, 7 }, { 7, 7 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 6, 6 }, { 6, 7 }, { 7, 7 }, { 7, 8 }
                }
            },
                // ARM 6
                {
                //LOWER ARM 1
                {
                    // WRIST TWIST 1, 2
                    { 7, 7 }, { 7, 7 }, { 7, 8 }, { 8, 9 }
                },
                //LOWER ARM 2
                {
                    // WRIST TWIST 1, 2
                    { 8, 8 }, { 8, 8 }, { 8, 9 }, { 9, 9 }
                },
                //LOWER ARM 3
                {
                    // WRIST TWIST 1, 2
                    { 9, 9 }, { 9, 9 }, { 9, 9 }, { 9, 9 }
                }
            }
        };

        return tableA[upperArmIndex, lowerArmIndex, wristIndex, wristTwistIndex];
    }

    /// <summary>
    /// Looks up the neck/trunk/leg posture score from neck 1..6, trunk 1..6 and leg 1..2. Any zero
    /// input returns 0, and other values outside these ranges throw IndexOutOfRangeException.
    /// Example: neck 2, trunk 3 and leg 2 read tableB[1,2,1] = 5.
    /// </summary>
    public static int TableB(int Neck_RULAscore, int TrunkPosture_RULAscore, int LegPosture_RULAscore)
    {
        if (Neck_RULAscore == 0 || TrunkPosture_RULAscore == 0 || LegPosture_RULAscore == 0)
        {
            return 0;
        }

        // Each row in the literal is one neck score, each pair one trunk score, and the two values
        // in a pair are the results for leg 1 and leg 2.
        int neckIndex = Neck_RULAscore - 1;
        int trunkIndex = TrunkPosture_RULAscore - 1;
        int legIndex = LegPosture_RULAscore - 1;

        // Define the multi-dimensional array
        int[,,] tableB = new int[,,]
        {
            // NECK 1
            {
                { 1, 3 }, { 2, 3 }, { 3, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }
            },
                // NECK 2
                {
                { 2, 3 }, { 2, 3 }, { 4, 5 }, { 5, 5 }, { 6, 7 }, { 7, 7 }
            },
                // NECK 3
                {
                { 3, 3 }, { 3, 4 }, { 4, 5 }, { 5, 6 }, { 6, 7 }, { 7, 7 }
            },
                // NECK 4
                {
                { 5, 5 }, { 5, 6 }, { 6, 7 }, { 7, 7 }, { 7, 7 }, { 8, 8 }
            },
                // NECK 5
                {
                { 7, 7 }, { 7, 7 }, { 7, 8 }, { 8, 8 }, { 8, 8 }, { 8, 8 }
            },
                // NECK 6
                {
                { 8, 8 }, { 8, 8 }, { 8, 8 }, { 8, 9 }, { 9, 9 }, { 9, 9 }
            }
        };

        return tableB[neckIndex, trunkIndex, legIndex];
    }

    /// <summary>
    /// Combines the wrist/arm and neck/trunk/leg totals into the final score. Totals above 8 and 7
    /// are clamped to the last row and column, zero returns 0, and negative values throw
    /// IndexOutOfRangeException. Example: 5 and 3 read tableC[4,2] = 4, and 13 and 9 clamp to
    /// tableC[7,6] = 7.
    /// </summary>
    public static int TableC(int Wrist_Arm_Score, int NeckTrunkLeg_Score)
    {
        if (Wrist_Arm_Score == 0 || NeckTrunkLeg_Score == 0)
        {
            return 0;
        }

        // The additions can push a total past the table. For example, a TableA result of 9 with
        // muscle use 1 and force/load 3 gives 13, which is read as 8.
        if (Wrist_Arm_Score > 8) Wrist_Arm_Score = 8;
        if (NeckTrunkLeg_Score > 7) NeckTrunkLeg_Score = 7;


        int[,] tableC = new int[,]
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

        return tableC[Wrist_Arm_Score - 1, NeckTrunkLeg_Score - 1];
    }

    /// <summary>
    /// Drops the last character and parses the rest with int.TryParse. The text must have at least
    /// one character, because Remove(-1) on an empty string throws ArgumentOutOfRangeException.
    /// Text that is not a whole number after the cut logs an error and returns 0, which the banded
    /// checks treat as a real angle; for a lower arm, 0 falls in the 0-to-59 band and can raise the
    /// score to 2.
    /// </summary>
    public int angleToInt(string angle)
    {
        if (int.TryParse(angle.Remove(angle.Length - 1), out int value))
        {
            return value;
        }
        else
        {
            // Logged once for each unreadable text on every frame, since the checks call this from
            // Update.
            Debug.Log("Parse Angle Error");
            return 0;
        }
    }
}
