/*
 * Runs the title screen. On start it loads saved progress and best times from PlayerPrefs into
 * Player's static fields. While Space is held it hides the title texts, shows one stage image per
 * unlocked stage, writes the recorded best times and tints each stage's text and frame by time
 * tier. Escape quits. Each stage button starts a coroutine that plays a sound, waits waitTime
 * seconds and then loads that stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Title : MonoBehaviour
{
   
    float waitTime = 1f;
    public AudioClip sound1;
    AudioSource audioSource;

    int i;
    public GameObject[] TitleText;
    public GameObject[] StageImage;
    public Image[] StageImageFrame;
    public Text[] StageNumText;
    public Text[] BestTimeText;
    public Button[] StageButton;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("SaveStageClear"))
        {
            //ファイルからロードして変数に代入する
            Player.unlockedStage = PlayerPrefs.GetInt("SaveStageClear");
        }
        else
        {
            Player.unlockedStage = 1;
        }
        // GetFloat returns 0 when the key is missing, which the rest of the code reads as "no
        // record".
        Player.BestTime[0] = PlayerPrefs.GetFloat("SaveBestTime1");//ファイルからロードして変数に代入する
        Player.BestTime[1] = PlayerPrefs.GetFloat("SaveBestTime2");//ファイルからロードして変数に代入する
        Player.BestTime[2] = PlayerPrefs.GetFloat("SaveBestTime3");//ファイルからロードして変数に代入する
        Player.BestTime[3] = PlayerPrefs.GetFloat("SaveBestTime4");//ファイルからロードして変数に代入する
        audioSource = GetComponent<AudioSource>();

        // unlockedStage is 4 or 5 only after stage 3 has been cleared.
        if (Player.unlockedStage > 3)
        {
            TitleText[3].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();

        }
        // GetKey is true on every frame the key is held, so all of this runs again each of those
        // frames.
        if (Input.GetKey(KeyCode.Space))
        {
            // Indexes 0 to 3 are read, so TitleText needs at least four entries.
            for (i = 0; i < 4; i++)
            {
                TitleText[i].SetActive(false);
            }
            // unlockedStage can be 5 after clearing stage 4, so the loop also stops at the stage
            // images there are.
            for (i = 1; i <= Player.unlockedStage && i <= StageImage.Length; i++)
            {
                StageImage[i - 1].SetActive(true);
                
               // Stages with no recorded time keep whatever text the scene gave them.
               if(i - 1 < Player.BestTime.Length && Player.BestTime[i-1] != 0.0f)
                 {
                   BestTimeText[i-1].text = "ベストタイム：" + Player.BestTime[i-1].ToString("F2");
                 }

                // These four checks don't depend on i, so they tint every stage that has a time
                // once any stage is unlocked. A time at or under the lower limit gets the yellow
                // tint and a time up to the upper limit gets the blue one; the limits are 9/15,
                // 10/15, 10/15 and 12/20. For example, a stage 1 time of 8.5 turns yellow, 12
                // turns blue and 20 stays unchanged.
                if (Player.BestTime[0] != 0.0f && Player.BestTime[0] <= 9f)
                {
                    BestTimeText[0].color = StageNumText[0].color = StageImageFrame[0].color = new Color(1f, 1f, 0.5f);
                }
                else if (Player.BestTime[0] != 0.0f && Player.BestTime[0] <= 15f)
                {
                    BestTimeText[0].color = StageNumText[0].color = StageImageFrame[0].color = new Color(0.8f, 0.9f, 1.0f);
                }

                if (Player.BestTime[1] != 0.0f && Player.BestTime[1] <= 10)
                {
                    BestTimeText[1].color = StageNumText[1].color = StageImageFrame[1].color = new Color(1f, 1f, 0.5f);
                }
                else if (Player.BestTime[1] != 0.0f && Player.BestTime[1] <= 15)
                {
                    BestTimeText[1].color = StageNumText[1].color = StageImageFrame[1].color = new Color(0.8f, 0.9f, 1.0f);
                }

                if (Player.BestTime[2] != 0.0f && Player.BestTime[2] <= 10)
                {
                    BestTimeText[2].color = StageNumText[2].color = StageImageFrame[2].color = new Color(1f, 1f, 0.5f);
                }
                else if (Player.BestTime[2] != 0.0f && Player.BestTime[2] <= 15)
                {
                    BestTimeText[2].color = StageNumText[2].color = StageImageFrame[2].color = new Color(0.8f, 0.9f, 1.0f);
                }

                if (Player.BestTime[3] != 0.0f && Player.BestTime[3] <= 12)
                {
                    BestTimeText[3].color = StageNumText[3].color = StageImageFrame[3].color = new Color(1f, 1f, 0.5f);
                }
                else if (Player.BestTime[3] != 0.0f && Player.BestTime[3] <= 20)
                {
                    BestTimeText[3].color = StageNumText[3].color = StageImageFrame[3].color = new Color(0.8f, 0.9f, 1.0f);
                }

            }
        }
    }

        /// <summary>
        /// The coroutine is started by its method name, so each string must match the name of an
        /// IEnumerator below.
        /// </summary>
        public void OnClickToStage1()
    {
        StartCoroutine("ToStage1");
    }
    public void OnClickToStage2()
    {
        StartCoroutine("ToStage2");
    }
    public void OnClickToStage3()
    {
        StartCoroutine("ToStage3");
    }

    public void OnClickToStage4()
    {
        StartCoroutine("ToStage4");
    }

    IEnumerator ToStage1()
    {
       
        audioSource.PlayOneShot(sound1);
        // Loading the scene tears down this scene's AudioSource, so the one-second wait lets the
        // click sound play before the switch.
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("Stage1");
    }

    IEnumerator ToStage2()
    {
        audioSource.PlayOneShot(sound1);
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("Stage2");
    }

    IEnumerator ToStage3()
    {
        audioSource.PlayOneShot(sound1);
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("Stage3");
    }

    IEnumerator ToStage4()
    {
        audioSource.PlayOneShot(sound1);
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("Stage4");
    }
}
