using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour
{
    [SerializeField] GameObject loadPlayer;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ResetScene()
    {
        loadPlayer.SetActive(false);
        // The scene must be listed in build settings; ParseCSV statics carry over the reload.
        SceneManager.LoadScene("SampleScene");
        Debug.Log("Reseted");
    }
}
