/*
 * Loads Scenes/SampleScene by its project path whenever MenuButtonClick is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class MenuScript : MonoBehaviour
{
    public void MenuButtonClick()
    {
        SceneManager.LoadScene("Scenes/SampleScene"); 
    }
}
