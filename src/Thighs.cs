/*
 * Each frame, this script measures each thigh's forward axis against the FIGURE transform in two
 * planes, writes four rounded angles as text and draws debug rays; nothing is coloured. Each angle
 * flattens the thigh direction with ProjectVector onto the plane perpendicular to one FIGURE axis.
 * It then takes the unsigned angle from FIGURE's down direction.
 */
using UnityEngine;
using TMPro;

public class Thighs : MonoBehaviour
{
    [Header("Bones")]
    [SerializeField] private Transform FIGURE;
    [SerializeField] private Transform UpperLeg_L_BONE;
    [SerializeField] private Transform UpperLeg_R_BONE;

    [Header("Text Objects")]
    [SerializeField] private TMP_Text angleUpperLeg_L_S_Text; // sagital
    [SerializeField] private TMP_Text angleUpperLeg_R_S_Text; // sagital
    [SerializeField] private TMP_Text angleUpperLeg_L_F_Text; // frontal
    [SerializeField] private TMP_Text angleUpperLeg_R_F_Text; // frontal

    void Start()
    {
    }

    void Update()
    {
        // rovinnosti
        Vector3 pohyb_zepredu_dozadu_V_R = ProjectVector(UpperLeg_R_BONE.forward, FIGURE.forward);
        Vector3 pohyb_zepredu_dozadu_V_L = ProjectVector(UpperLeg_L_BONE.forward, FIGURE.forward);
        Vector3 pohyb_z_strany_do_strany_V_R = ProjectVector(UpperLeg_R_BONE.forward, FIGURE.right);
        Vector3 pohyb_z_strany_do_strany_V_L = ProjectVector(UpperLeg_L_BONE.forward, FIGURE.right);

        // _S angles use the vectors with the FIGURE.right component removed, and _F angles those
        // with FIGURE.forward removed. For example, a thigh direction of (0, -0.71, 0.71) in
        // FIGURE's (right, up, forward) axes passes the first projection unchanged, giving 45
        // here. The second projection turns it into (0, -0.71, 0), so its frontal angle is 0.
        float angle_L_S = Vector3.Angle(-FIGURE.up, pohyb_z_strany_do_strany_V_L);
        float angle_R_S = Vector3.Angle(-FIGURE.up, pohyb_z_strany_do_strany_V_R);
        float angle_L_F = Vector3.Angle(-FIGURE.up, pohyb_zepredu_dozadu_V_L);
        float angle_R_F = Vector3.Angle(-FIGURE.up, pohyb_zepredu_dozadu_V_R);

        angleUpperLeg_L_S_Text.text = angle_L_S.ToString("F0") + "°";
        angleUpperLeg_R_S_Text.text = angle_R_S.ToString("F0") + "°";
        angleUpperLeg_L_F_Text.text = angle_L_F.ToString("F0") + "°";
        angleUpperLeg_R_F_Text.text = angle_R_F.ToString("F0") + "°";

        Debug.DrawLine(UpperLeg_R_BONE.position, UpperLeg_R_BONE.position + (UpperLeg_R_BONE.forward * 0.5f), Color.red);
        Debug.DrawLine(UpperLeg_L_BONE.position, UpperLeg_L_BONE.position + (UpperLeg_L_BONE.forward * 0.5f), Color.red);

        // Green rays are the forward-stripped vectors and blue the right-stripped ones; each
        // shrinks as the thigh nears the removed axis.
        Debug.DrawLine(UpperLeg_R_BONE.position, UpperLeg_R_BONE.position + (pohyb_zepredu_dozadu_V_R * 0.5f), Color.green);
        Debug.DrawLine(UpperLeg_L_BONE.position, UpperLeg_L_BONE.position + (pohyb_zepredu_dozadu_V_L * 0.5f), Color.green);

        Debug.DrawLine(UpperLeg_R_BONE.position, UpperLeg_R_BONE.position + (pohyb_z_strany_do_strany_V_R * 0.5f), Color.blue);
        Debug.DrawLine(UpperLeg_L_BONE.position, UpperLeg_L_BONE.position + (pohyb_z_strany_do_strany_V_L * 0.5f), Color.blue);
    }

    public Vector3 ProjectVector(Vector3 promitanyVektor, Vector3 normalovyVektor)
    {
        float dot = Vector3.Dot(promitanyVektor, normalovyVektor);
        return promitanyVektor - (dot * normalovyVektor);
    }
}
