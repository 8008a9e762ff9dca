/*
 * Each frame, this script writes the unsigned angle between each lower leg's and upper leg's
 * forward axes as rounded text, and draws a red ray along each lower leg.
 */
using UnityEngine;
using TMPro;

// lýtka
/// <summary>
/// Shows the knee angle of each leg as text; nothing is coloured here.
/// </summary>
public class LowerLegs : MonoBehaviour
{
    [Header("Bones")]
    [SerializeField] private Transform lowerLeg_R;
    [SerializeField] private Transform lowerLeg_L;
    [SerializeField] private Transform upperLeg_R;
    [SerializeField] private Transform upperLeg_L;

    [Header("Text objects")]
    [SerializeField] private TMP_Text angleLoweLeg_R_S_Text;
    [SerializeField] private TMP_Text angleLoweLeg_L_S_Text;

    [Header("Render objects")]
    [SerializeField] private GameObject leftObject;
    [SerializeField] private GameObject rightObject;

    void Start()
    {
    }

    void Update()
    {
        // The value is 0 when both bones point the same way and can reach 180. F0 rounding hides
        // fractions, so 0.4 shows as 0°.
        float angle_R_S = Vector3.Angle(lowerLeg_R.forward, upperLeg_R.forward);
        float angle_L_S = Vector3.Angle(lowerLeg_L.forward, upperLeg_L.forward);

        angleLoweLeg_R_S_Text.text = angle_R_S.ToString("F0") + "°";
        angleLoweLeg_L_S_Text.text = angle_L_S.ToString("F0") + "°";

        Debug.DrawLine(lowerLeg_R.position, lowerLeg_R.position + (lowerLeg_R.forward * 0.5f), Color.red);
        Debug.DrawLine(lowerLeg_L.position, lowerLeg_L.transform.position + (lowerLeg_L.forward * 0.5f), Color.red);
    }
}
