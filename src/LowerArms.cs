/*
 * Each frame, this script derives two angles per arm from the bones' forward axes, writes them as
 * rounded text, draws debug rays, and colours each side's mesh and icons. The bend angle compares
 * lower and upper arm directly. The transversal angle first strips the forearm's component along
 * the torso forward axis, inline, using the same arithmetic as ProjectVector in the other scripts.
 * Left and right are judged separately.
 */
using UnityEngine;
using TMPro;

// predlaktí
/// <summary>
/// Measures elbow bend and forearm direction, shows them, and colours each forearm with its
/// three icons.
/// </summary>
public class LowerArms : MonoBehaviour
{
    [Header("Bones")]

    [SerializeField] private Transform lowerArm_R;
    [SerializeField] private Transform lowerArm_L;
    [SerializeField] private Transform upperArm_R;
    [SerializeField] private Transform upperArm_L;

    [SerializeField] private Transform Torzo_BONES;

    [Header("Text objects")]
    [SerializeField] private TMP_Text uhelLoweArm_R_S_Text; // sagital
    [SerializeField] private TMP_Text uhelLoweArm_L_S_Text;
    [SerializeField] private TMP_Text uhelLoweArm_R_T_Text; // transversal
    [SerializeField] private TMP_Text uhelLoweArm_L_T_Text;

    [Header("Game Objects")]
    [SerializeField] private GameObject leftObject;
    [SerializeField] private GameObject rightObject;

    // zobrazeni u tela
    [SerializeField] private UnityEngine.UI.Image LowerArm_R_F;
    [SerializeField] private UnityEngine.UI.Image LowerArm_L_F;
    [SerializeField] private UnityEngine.UI.Image LowerArm_R_S;
    [SerializeField] private UnityEngine.UI.Image LowerArm_L_S;
    [SerializeField] private UnityEngine.UI.Image LowerArm_R_T;
    [SerializeField] private UnityEngine.UI.Image LowerArm_L_T;

    void Start()
    {
    }

    void Update()
    {
        // Unsigned angle between the two forward axes: 0 when they point the same way, rising to
        // 180 as they diverge.
        float angle_R_S = Vector3.Angle(lowerArm_R.forward, upperArm_R.forward);
        float angle_L_S = Vector3.Angle(lowerArm_L.forward, upperArm_L.forward);

        uhelLoweArm_R_S_Text.text = angle_R_S.ToString("F0") + "°";
        uhelLoweArm_L_S_Text.text = angle_L_S.ToString("F0") + "°";

        Debug.DrawLine(lowerArm_R.position, lowerArm_R.position + (lowerArm_R.forward * 0.5f), Color.red);
        Debug.DrawLine(lowerArm_L.position, lowerArm_L.transform.position + (lowerArm_L.forward * 0.5f), Color.red);

        // vektory v transversální rovině
        float lowerArm_R_temporal = Vector3.Dot(lowerArm_R.forward, Torzo_BONES.forward);
        float lowerArm_L_temporal = Vector3.Dot(lowerArm_L.forward, Torzo_BONES.forward);

        // Subtracting dot times Torzo_BONES.forward leaves the forearm direction in the plane
        // perpendicular to that axis. A forearm lying along the axis leaves a zero vector, and
        // Vector3.Angle then gives 0.
        Vector3 transversalLowerArm_R_S = lowerArm_R.forward - (lowerArm_R_temporal * Torzo_BONES.forward);
        Vector3 transversalLowerArm_L_S = lowerArm_L.forward - (lowerArm_L_temporal * Torzo_BONES.forward);

        // Measured from the torso's down direction within that plane; being unsigned, a swing to
        // either side of it gives the same value.
        float angle_R_T = Vector3.Angle(-Torzo_BONES.up, transversalLowerArm_R_S);
        float angle_L_T = Vector3.Angle(-Torzo_BONES.up, transversalLowerArm_L_S);

        uhelLoweArm_L_T_Text.text = angle_L_T.ToString("F0") + "°";
        uhelLoweArm_R_T_Text.text = angle_R_T.ToString("F0") + "°";

        Debug.DrawLine(lowerArm_R.position, lowerArm_R.position + (transversalLowerArm_R_S * 0.5f), Color.blue);
        Debug.DrawLine(lowerArm_L.position, lowerArm_L.transform.position + (transversalLowerArm_L_S * 0.5f), Color.blue);

        // Each object must carry a Renderer. Assigning material.color tints that renderer's own
        // material instance.
        Renderer leftRenderer = leftObject.GetComponent<Renderer>();
        Renderer rightRenderer = rightObject.GetComponent<Renderer>();

        // Red depends only on the bend angle; the transversal angle can raise a side to yellow at
        // most. For example, angle_L_S = 70 gives yellow, angle_L_S = 30 with angle_L_T = 50 gives
        // yellow, and angle_L_S = 30 with angle_L_T = 40 gives white.
        if (angle_L_S >= 100)
        {
            leftRenderer.material.color = Color.red;
            LowerArm_L_F.color = Color.red;
            LowerArm_L_S.color = Color.red;
            LowerArm_L_T.color = Color.red;
        }
        else if (angle_L_S >= 60 || angle_L_T >= 45)
        {
            leftRenderer.material.color = Color.yellow;
            LowerArm_L_F.color = Color.yellow;
            LowerArm_L_S.color = Color.yellow;
            LowerArm_L_T.color = Color.yellow;
        }
        else
        {
            leftRenderer.material.color = Color.white;
            LowerArm_L_F.color = Color.white;
            LowerArm_L_S.color = Color.white;
            LowerArm_L_T.color = Color.white;
        }

        // Same limits as the left side: 100 for red, then a bend of 60 or a transversal angle of
        // 45 for yellow.
        if (angle_R_S >= 100)
        {
            rightRenderer.material.color = Color.red;
            LowerArm_R_F.color = Color.red;
            LowerArm_R_S.color = Color.red;
            LowerArm_R_T.color = Color.red;
        }
        else if (angle_R_S >= 60 || angle_R_T >= 45)
        {
            rightRenderer.material.color = Color.yellow;
            LowerArm_R_F.color = Color.yellow;
            LowerArm_R_S.color = Color.yellow;
            LowerArm_R_T.color = Color.yellow;

        }
        else
        {
            rightRenderer.material.color = Color.white;
            LowerArm_R_F.color = Color.white;
            LowerArm_R_S.color = Color.white;
            LowerArm_R_T.color = Color.white;
        }
    }
}
