/*
 * Fills the attached input field with 240 at start, then every frame publishes its integer value
 * through static FPS_int, or 0 when the text is not a whole number.
 */
using UnityEngine;
using TMPro;

public class FPSDefaultValue : MonoBehaviour
{
    public TMP_InputField inputField;
    public static int FPS_int;

    void Start()
    {
        // Initialize default fps value
        inputField = GetComponent<TMP_InputField>();
        inputField.text = "240";
    }

    void Update()
    {
        if (inputField != null && int.TryParse(inputField.text, out int frameRate))
        {
            FPS_int = frameRate;
        }
        else
        {
            FPS_int = 0;
        }
    }
}
