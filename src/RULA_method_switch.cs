/*
 * Enables one of two components on the assessment object and disables the other, picking by the
 * dropdown's selected index: 0 selects RULA_Frame and 1 selects RULA_Sequence.
 */
using UnityEngine;
using TMPro;


public class RULA_method_switch : MonoBehaviour
{
    [SerializeField] private GameObject rula_Assessment;
    [SerializeField] private TMP_Dropdown dropdown;

    public void SwitchMethod()
    {
        // Any index other than 0 or 1 matches no case, so both components keep their current
        // enabled state.
        switch (dropdown.value)
        {
            case 0:
                rula_Assessment.GetComponent<RULA_Frame>().enabled = true;
                rula_Assessment.GetComponent<RULA_Sequence>().enabled = false;
                Debug.Log("Frame");
                break;
            case 1:
                rula_Assessment.GetComponent<RULA_Frame>().enabled = false;
                rula_Assessment.GetComponent<RULA_Sequence>().enabled = true;
                Debug.Log("Sequence");
                break;
        }
    }
}
