/*
 * Runs a stage scene's flow: on start it plays the scene's AudioSource and zeroes the shared
 * static lap time, and its public methods, called by other scripts or UI buttons, show the
 * game-over or stage-clear panel and load stage, ending or current scenes. ButtonToEnding sets the
 * static gameClearFlag to 1, which getGameClearFlag exposes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Goal[] goals;
    public GameObject gameOverUI;
    public GameObject stageClearUI;
    public static float gameClearFlag = 0;
    public AudioClip sound1;
    AudioSource audioSource;


    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        // The lap time is static, so it is zeroed at each stage load, retries included.
        LapTimer.countLapTime = 0;

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void GameOver()
    {
        Debug.Log("ゲームオーバー");
        this.gameOverUI.SetActive(true);
    }
    public void StageClear()
    {
        // Stopping the looping track first lets the clear sound play alone at 0.6 volume.
        audioSource.Stop();
        audioSource.PlayOneShot(sound1, 0.6f);
        Debug.Log("ステージクリア");
        this.stageClearUI.SetActive(true);

    }

    public void NextStage1()
    {
        SceneManager.LoadScene("Stage1");
    }
    public void NextStage2()
    {
        SceneManager.LoadScene("Stage2");
    }
    public void NextStage3()
    {
        SceneManager.LoadScene("Stage3");
    }
    public void NextStage4()
    {
        SceneManager.LoadScene("Stage4");
    }

    public void ButtonToEnding()
    {
        gameClearFlag = 1;
        SceneManager.LoadScene("Ending");
    }

    /// <summary>
    /// Reloads the stage that is current.
    /// </summary>
    public void GameRetry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public static float getGameClearFlag()
    {
        return gameClearFlag;
    }
}
