using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler that leaves the stage and returns to the title scene.
/// </summary>
public class GameExit : MonoBehaviour
{

    public void ButtonExit()
    {
        SceneManager.LoadScene("Title");
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
