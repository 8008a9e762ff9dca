/*
 * Each frame, this script measures the head bone against the torso bone in three planes. It writes
 * the rounded angles to four TMP texts, draws debug rays, and gives the head mesh and all four
 * icons one shared status colour. Each head axis is first flattened by ProjectVector onto the
 * plane perpendicular to a torso axis, then compared with a torso axis. Because of this, turning
 * head and torso together leaves every reading unchanged.
 */
using UnityEngine;
using TMPro; 

public class Head : MonoBehaviour
{
    [Header("Kosti")]
    [SerializeField] private Transform head_BONE;
    [SerializeField] private Transform Torzo_BONE;

    [Header("Textové objekty")]
    [SerializeField] private TMP_Text uhelHead_F_Text_1;
    [SerializeField] private TMP_Text uhelHead_F_Text_2;
    [SerializeField] private TMP_Text uhelHead_S_Text;
    [SerializeField] private TMP_Text uhelHead_T_Text;

    [SerializeField] private GameObject head;

    // zobrazeni u tela
    [SerializeField] private UnityEngine.UI.Image head_F;
    [SerializeField] private UnityEngine.UI.Image head_S_L;
    [SerializeField] private UnityEngine.UI.Image head_S_R;
    [SerializeField] private UnityEngine.UI.Image head_T;

    void Start()
    {
    }

    void Update()
    {
        // vektory pitch / yaw / roll
        Vector3 headRight = ProjectVector(head_BONE.right, Torzo_BONE.up);       // pitch (kývání hlavou nahoru/dolů)
        Vector3 headForward = ProjectVector(head_BONE.forward, Torzo_BONE.right); // yaw (otáčení hlavy do stran)
        Vector3 headUp = ProjectVector(head_BONE.up, Torzo_BONE.forward);        // roll (naklánění hlavy do stran)

        // úhly v jednotlivých rovinách
        float angle_sagital_S = Vector3.Angle(-Torzo_BONE.right, headRight);
        // Signed about the body's right side (-right), so a head tipped back reads negative.
        float angle_F         = Vector3.SignedAngle(Torzo_BONE.forward, headForward, -Torzo_BONE.right);
        float angle_T         = Vector3.Angle(-Torzo_BONE.up, headUp);

        // F0 rounds only the displayed text; the colour tests below use the unrounded floats. So
        // an angle_T of 4.6 shows as 5° but stays under the >= 5 yellow limit.
        uhelHead_F_Text_1.text = angle_F.ToString("F0") + "°";
        uhelHead_F_Text_2.text = angle_F.ToString("F0") + "°";
        uhelHead_S_Text.text   = angle_sagital_S.ToString("F0") + "°";
        uhelHead_T_Text.text   = angle_T.ToString("F0") + "°";

        Debug.DrawLine(head_BONE.position, head_BONE.position + (head_BONE.up * 0.5f), Color.black);
        Debug.DrawLine(head_BONE.position, head_BONE.position + (head_BONE.forward * 0.5f), Color.black);
        Debug.DrawLine(head_BONE.position, head_BONE.position + (head_BONE.right * 0.5f), Color.black);

        Debug.DrawLine(head_BONE.position, head_BONE.position + (headRight * 0.5f), Color.blue);   // pitch
        Debug.DrawLine(head_BONE.position, head_BONE.position + (headForward * 0.5f), Color.green); // yaw
        Debug.DrawLine(head_BONE.position, head_BONE.position + (headUp * 0.5f), Color.red);    

        Renderer renderer = head.GetComponent<Renderer>();

        // Branch order sets priority. An angle_F at or below -5 gives red, and one at or above 20
        // gives orange, whatever the other two are; for example angle_F = -6 with angle_T = 30 is
        // red. Only angle_F is signed; the other two are unsigned (0 to 180) and can only lead to
        // yellow.
        if (angle_F <= -5)
        {
            renderer.material.color = Color.red;
            
            head_F.color   = Color.red;
            head_S_R.color = Color.red;
            head_S_L.color = Color.red;
            head_T.color   = Color.red;
        }
        else if (angle_F >= 20)
        {
            renderer.material.color = new Color(1f, 0.25f, 0f); // orange
            
            head_F.color   = new Color(1f, 0.25f, 0f);
            head_S_R.color = new Color(1f, 0.25f, 0f);
            head_S_L.color = new Color(1f, 0.25f, 0f);
            head_T.color   = new Color(1f, 0.25f, 0f);
        }
        else if (angle_F >= 10 || angle_sagital_S >= 5 || angle_T >= 5)
        {
            renderer.material.color = Color.yellow;
            
            head_F.color   = Color.yellow;
            head_S_R.color = Color.yellow;
            head_S_L.color = Color.yellow;
            head_T.color   = Color.yellow;
        }
        else
        {
            renderer.material.color = Color.white;
            
            head_F.color   = Color.white;
            head_S_R.color = Color.white;
            head_S_L.color = Color.white;
            head_T.color   = Color.white;
        }
    }

    /// <summary>
    /// Subtracts the component along normalovyVektor, which leaves the vector in the plane
    /// perpendicular to it; this holds because transform axes are unit length. For example, (1, 1,
    /// 0) against (0, 1, 0) gives dot = 1 and a result of (1, 0, 0). A vector parallel to the
    /// normal becomes zero, and Vector3.Angle then returns 0.
    /// </summary>
    private Vector3 ProjectVector(Vector3 promitanyVektor, Vector3 normalovyVektor)
    {
        float dot = Vector3.Dot(promitanyVektor, normalovyVektor);
        return promitanyVektor - (dot * normalovyVektor);
    }
}
