/*
 * Each frame, this script measures the torso bone against the FIGURE transform in three planes and
 * writes the rounded angles as text. It sets one status colour on the torso mesh and all four
 * icons, then draws the projected vectors as debug rays. Each measurement flattens a torso axis
 * with ProjectVector onto the plane perpendicular to one FIGURE axis, then takes the unsigned
 * angle to another FIGURE axis.
 */
using UnityEngine;
using TMPro;

// torso
/// <summary>
/// Measures trunk tilt against the FIGURE transform's axes and colours the torso and its icons.
/// </summary>
public class Torso : MonoBehaviour
{
    [Header("Bones")]
    [SerializeField] private Transform torzo_BONE;
    [SerializeField] private Transform FIGURE;

    [Header("Text Objects")]
    [SerializeField] private TMP_Text angleTorzo_F_T;
    [SerializeField] private TMP_Text angleTorzo_S_T_L;
    [SerializeField] private TMP_Text angleTorzo_S_T_R;
    [SerializeField] private TMP_Text angleTorzo_T_T;
    
    [SerializeField] private GameObject torzo;

    // zobrazeni u tela
    [SerializeField] private UnityEngine.UI.Image torso_F;
    [SerializeField] private UnityEngine.UI.Image torso_S_L;
    [SerializeField] private UnityEngine.UI.Image torso_S_R;
    [SerializeField] private UnityEngine.UI.Image torso_T;

    void Start()
    {
    }

    void Update()
    {
        // Frontal plane (F)
        Vector3 F_P_vector = ProjectVector(-torzo_BONE.forward, FIGURE.forward);

        // Sagittal plane (S)
        Vector3 S_P_vector = ProjectVector(-torzo_BONE.forward, FIGURE.right);

        // Transversal plane
        Vector3 T_P_vector = ProjectVector(-torzo_BONE.up, FIGURE.up);

        // Frontal plane (F)
        float angle_F = Vector3.Angle(F_P_vector, FIGURE.up);

        // sagital plane (S)
        float angle_vleva_vpravo_plane_S = Vector3.Angle(S_P_vector, FIGURE.up);

        // transversal plane
        float angle_T = Vector3.Angle(T_P_vector, FIGURE.forward);

        // All three angles run from 0 to 180. When a flattened vector is nearly zero, for example
        // -torzo_BONE.up almost parallel to FIGURE.up, Vector3.Angle returns 0, so angle_T reads
        // 0.
        angleTorzo_F_T.text = angle_F.ToString("F0") + "°";
        angleTorzo_S_T_R.text = angle_vleva_vpravo_plane_S.ToString("F0") + "°";
        // Both sagittal labels get the same value, so the left and right displays always match.
        angleTorzo_S_T_L.text = angle_vleva_vpravo_plane_S.ToString("F0") + "°";
        angleTorzo_T_T.text = angle_T.ToString("F0") + "°";

        Renderer someRenderer = torzo.GetComponent<Renderer>();

        // Only the sagittal angle can reach red (60 and up) or orange (20 to under 60); angle_F
        // and angle_T count only toward yellow. For example, S = 3 with F = 12 gives yellow, while
        // S = 25 gives orange whatever F and T are.
        if (angle_vleva_vpravo_plane_S >= 60)
        {
            someRenderer.material.color = Color.red;
            torso_F.color = Color.red;
            torso_S_R.color = Color.red;
            torso_S_L.color = Color.red;
            torso_T.color = Color.red;
        }
        else if (angle_vleva_vpravo_plane_S >= 20)
        {
            someRenderer.material.color = new Color(1f, 0.25f, 0f); // orange
            torso_F.color = new Color(1f, 0.25f, 0f); // orange
            torso_S_R.color = new Color(1f, 0.25f, 0f); // orange
            torso_S_L.color = new Color(1f, 0.25f, 0f); // orange
            torso_T.color = new Color(1f, 0.25f, 0f); // orange
        }
        else if (angle_vleva_vpravo_plane_S >= 5 || angle_F >= 10 || angle_T >= 10)
        {
            someRenderer.material.color = Color.yellow;
            torso_F.color = Color.yellow;
            torso_S_R.color = Color.yellow;
            torso_S_L.color = Color.yellow;
            torso_T.color = Color.yellow;
        }
        else
        {
            // White needs the sagittal angle below 5 and both angle_F and angle_T below 10.
            someRenderer.material.color = Color.white;
            torso_F.color = Color.white;
            torso_S_R.color = Color.white;
            torso_S_L.color = Color.white;
            torso_T.color = Color.white;
        }

        Debug.DrawLine(torzo_BONE.position, torzo_BONE.position + (F_P_vector * 0.5f), Color.blue);
        Debug.DrawLine(torzo_BONE.position, torzo_BONE.position + (S_P_vector * 0.5f), Color.green);
        Debug.DrawLine(torzo_BONE.position, torzo_BONE.position + (T_P_vector * 0.5f), Color.red);
    }

    /// <summary>
    /// Subtracts the component along the unit normal. For example, (0, 0.6, 0.8) against (0, 0, 1)
    /// becomes (0, 0.6, 0).
    /// </summary>
    private Vector3 ProjectVector(Vector3 promitanyVektor, Vector3 normalovyVektor)
    {
        float dot = Vector3.Dot(promitanyVektor, normalovyVektor);
        return promitanyVektor - (dot * normalovyVektor);
    }
}
