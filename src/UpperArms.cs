/*
 * Each frame, this script measures each upper arm's forward axis against the torso bone in two
 * planes, writes four rounded angles, draws debug rays, and colours each side's mesh and three
 * icons independently. Both measurements flatten the arm direction with ProjectVector, once
 * perpendicular to the torso up axis and once perpendicular to the torso right axis. Each then
 * takes the unsigned angle to the torso forward axis.
 */
using UnityEngine;
using TMPro;


public class UpperArms : MonoBehaviour
{
    [Header("BONES")]
    [SerializeField] private Transform Torzo_BONE;
    [SerializeField] private Transform UpperArm_L_BONE;
    [SerializeField] private Transform UpperArm_R_BONE;

    [Header("UI Objects")]
    [SerializeField] private TMP_Text uhelUpperArm_L_S_Text; // sagital
    [SerializeField] private TMP_Text uhelUpperArm_R_S_Text; // sagital
    [SerializeField] private TMP_Text uhelUpperArm_L_F_Text; // frontal
    [SerializeField] private TMP_Text uhelUpperArm_R_F_Text; // frontal

    [SerializeField] private GameObject leftObject;
    [SerializeField] private GameObject rightObject;

    // zobrazeni u tela
    [SerializeField] private UnityEngine.UI.Image UpperArm_R_F;
    [SerializeField] private UnityEngine.UI.Image UpperArm_L_F;
    [SerializeField] private UnityEngine.UI.Image UpperArm_R_S;
    [SerializeField] private UnityEngine.UI.Image UpperArm_L_S;
    [SerializeField] private UnityEngine.UI.Image UpperArm_R_T;
    [SerializeField] private UnityEngine.UI.Image UpperArm_L_T;

    void Start()
    {

    }


    void Update()
    {

        // rovinnosti
        Vector3 pohyb_zepredu_dozadu_V_R = ProjectVector(UpperArm_R_BONE.forward, Torzo_BONE.up);
        // These drop the Torzo_BONE.up component and feed the _F angles; the pair below drops
        // Torzo_BONE.right and feeds the _S angles.
        Vector3 pohyb_zepredu_dozadu_V_L = ProjectVector(UpperArm_L_BONE.forward, Torzo_BONE.up);

        Vector3 upažování_paže_V_R = ProjectVector(UpperArm_R_BONE.forward, Torzo_BONE.right);
        Vector3 upažování_paže_V_L = ProjectVector(UpperArm_L_BONE.forward, Torzo_BONE.right);

        // úhly v jednotlivých rovinách
        float angle_L_S = Vector3.Angle(Torzo_BONE.forward, upažování_paže_V_L);
        // For example, an arm direction of (0, 0.5, 0.87) in the torso's (right, up, forward) axes
        // is unchanged by the right-removing projection, so angle_R_S is 30. The up-removing
        // projection gives (0, 0, 0.87), so angle_R_F is 0.
        float angle_R_S = Vector3.Angle(Torzo_BONE.forward, upažování_paže_V_R);
        float angle_L_F = Vector3.Angle(Torzo_BONE.forward, pohyb_zepredu_dozadu_V_L);
        float angle_R_F = Vector3.Angle(Torzo_BONE.forward, pohyb_zepredu_dozadu_V_R);    

        uhelUpperArm_L_S_Text.text = angle_L_S.ToString("F0") + "°";
        uhelUpperArm_R_S_Text.text = angle_R_S.ToString("F0") + "°";
        uhelUpperArm_L_F_Text.text = angle_L_F.ToString("F0") + "°";
        uhelUpperArm_R_F_Text.text = angle_R_F.ToString("F0") + "°";

        // Red rays are the raw arm axes, green the up-stripped vectors, and blue the
        // right-stripped ones.
        Debug.DrawLine(UpperArm_R_BONE.position, UpperArm_R_BONE.position + (UpperArm_R_BONE.forward * 0.5f), Color.red);
        Debug.DrawLine(UpperArm_L_BONE.position, UpperArm_L_BONE.position + (UpperArm_L_BONE.forward * 0.5f), Color.red);

        Debug.DrawLine(UpperArm_R_BONE.position, UpperArm_R_BONE.position + (pohyb_zepredu_dozadu_V_R * 0.5f), Color.green); 
        Debug.DrawLine(UpperArm_L_BONE.position, UpperArm_L_BONE.position + (pohyb_zepredu_dozadu_V_L * 0.5f), Color.green);

        Debug.DrawLine(UpperArm_R_BONE.position, UpperArm_R_BONE.position + (upažování_paže_V_R * 0.5f), Color.blue);
        Debug.DrawLine(UpperArm_L_BONE.position, UpperArm_L_BONE.position + (upažování_paže_V_L * 0.5f), Color.blue);

        // spousteci podminky 
        Renderer leftRenderer = leftObject.GetComponent<Renderer>();
        Renderer rightRenderer = rightObject.GetComponent<Renderer>();
        
        // Red depends only on the sagittal angle; the frontal angle can raise a side to orange but
        // never to red. Yellow needs angle_L_S of at least 20. For example, S = 30 with F = 70
        // gives orange, S = 30 with F = 50 gives yellow, and S = 10 with F = 50 gives white.
        if (angle_L_S >= 90)
        {
            leftRenderer.material.color = Color.red;
            UpperArm_L_F.color = Color.red;
            UpperArm_L_S.color = Color.red;
            // The _T icon follows the side's colour as well; no separate transversal angle feeds
            // it.
            UpperArm_L_T.color = Color.red;
        }
        else if (angle_L_S >= 45 || angle_L_F >= 60)
        {
            leftRenderer.material.color = new Color(1f, 0.25f, 0f); // orange
            UpperArm_L_F.color = new Color(1f, 0.25f, 0f);
            UpperArm_L_S.color = new Color(1f, 0.25f, 0f);
            UpperArm_L_T.color = new Color(1f, 0.25f, 0f);
        }
        else if (angle_L_S >= 20)
        {
            leftRenderer.material.color = Color.yellow;
            UpperArm_L_F.color = Color.yellow;
            UpperArm_L_S.color = Color.yellow;
            UpperArm_L_T.color = Color.yellow;
        }
        else
        {
            leftRenderer.material.color = Color.white;
            UpperArm_L_F.color = Color.white;
            UpperArm_L_S.color = Color.white;
            UpperArm_L_T.color = Color.white;
        }
        
        
        // The right side uses the same limits: 90 sagittal for red, then 45 sagittal or 60 frontal
        // for orange, then 20 sagittal for yellow.
        if (angle_R_S >= 90)
        {
            rightRenderer.material.color = Color.red;
            UpperArm_R_F.color = Color.red;
            UpperArm_R_S.color = Color.red;
            UpperArm_R_T.color = Color.red;
        }
        else if (angle_R_S >= 45 || angle_R_F >= 60)
        {
            rightRenderer.material.color = new Color(1f, 0.25f, 0f); // orange
            UpperArm_R_F.color = new Color(1f, 0.25f, 0f);
            UpperArm_R_S.color = new Color(1f, 0.25f, 0f);
            UpperArm_R_T.color = new Color(1f, 0.25f, 0f);
        }
        else if (angle_R_S >= 20)
        {
            rightRenderer.material.color = Color.yellow;
            UpperArm_R_F.color = Color.yellow;
            UpperArm_R_S.color = Color.yellow;
            UpperArm_R_T.color = Color.yellow;
        }
        else
        {
            rightRenderer.material.color = Color.white;
            UpperArm_R_F.color = Color.white;
            UpperArm_R_S.color = Color.white;
            UpperArm_R_T.color = Color.white;
        }
    }

    /// <summary>
    /// Returns the vector minus its component along the unit-length normal. An arm lying along the
    /// normal yields a zero vector, for which Vector3.Angle gives 0.
    /// </summary>
    public Vector3 ProjectVector(Vector3 promitanyVektor, Vector3 normalovyVektor)
    {
        float dot = Vector3.Dot(promitanyVektor, normalovyVektor);
        return promitanyVektor - (dot * normalovyVektor);
    }
}
