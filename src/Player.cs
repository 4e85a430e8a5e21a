/*
 * Drives the player through its Rigidbody2D: arrow keys push it sideways, tagged walls bounce it,
 * and gravity tiles flip the global gravity. Each physics step advances the stage Timer and the
 * LapTimer. Hitting an Enemy resets the lap time, adds one to the CountText score and sends the
 * player back to its start position. Touching FinishN unlocks stage N+1, keeps the best lap time
 * in the static BestTime array, saves both to PlayerPrefs, destroys the player and calls
 * GameManager.StageClear. Title reads the same static fields.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    Rigidbody2D myRigidBody;

    public float playerSpeed = 40f;
    public float LimitSpeed = 8f;
    public float boundForce = 100f;
    public GameManager myManager;
    public CountText myCount;
    public Timer myTimer;
    public LapTimer myLapTimer;
    //ゲーム終了時のフラグ
    float clearFlag = 0;
    float resetFlag = 0;
    //スタート時のプレイヤー初期座標を保存
    Vector2 startPos;

    public AudioClip sound1;
    AudioSource audioSource;

    //ステージクリア時 次のステージを挑戦可にするための変数
    public static int unlockedStage = 1;
    //各ステージにおける最高記録を保存
    public static float[] BestTime = new float[4];

    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = gameObject.GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();

        startPos = transform.position;

        // Gravity is global and the gravity tiles flip it, so each stage start sets it back to
        // downward.
        Physics2D.gravity = new Vector2(0, -9.8f);
    }


    // Update is called once per frame
    void　FixedUpdate()
    {
        Vector2 force = Vector2.zero;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            force = new Vector2(playerSpeed * -1, 0);

        }

        // Right is checked after left, so holding both keys pushes right.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            force = new Vector2(playerSpeed * 1, 0);
        }

        myRigidBody.AddForce(force);
        // The check uses the full speed, vertical part included, but only the horizontal part is
        // scaled, by 0.99 each step, so speed drops slowly rather than being clamped; for example
        // x = 10 becomes 9.9.
        if (myRigidBody.velocity.magnitude > LimitSpeed)
        {
            myRigidBody.velocity = new Vector2(myRigidBody.velocity.x * 0.99f, myRigidBody.velocity.y);
        }
        
       
        if (clearFlag == 0)
        {
            // Enemy hits don't reset this timer, so it counts the whole time spent in the stage.
            myTimer.TimeCount();
        }
        if (resetFlag == 0)
        {
            myLapTimer.LapTimeCount();
        }

    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "WallBottom")
        {
            Vector2 forceDirection = new Vector2(0, 1);
            Vector2 force = boundForce * forceDirection;
            // With the default boundForce of 100 this is an upward impulse of 100; the side walls
            // use 0.4, giving 40.
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            audioSource.PlayOneShot(sound1);
        }
        if (collision.gameObject.tag == "WallTop")
        {
            Vector2 forceDirection = new Vector2(0, -1);
            Vector2 force = boundForce * forceDirection;
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            audioSource.PlayOneShot(sound1);
        }
        if (collision.gameObject.tag == "WallLeft")
        {
            Vector2 forceDirection = new Vector2(0.4f, 0);
            Vector2 force = boundForce * forceDirection;
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            audioSource.PlayOneShot(sound1);
        }
        if (collision.gameObject.tag == "WallRight")
        {
            Vector2 forceDirection = new Vector2(-0.4f, 0);
            Vector2 force = boundForce * forceDirection;
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            audioSource.PlayOneShot(sound1);
        }


        if (collision.gameObject.tag == "GravityChangeBottom")
        {
            Vector2 forceDirection = new Vector2(0, 0.3f);
            Vector2 force = boundForce * forceDirection;
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            // Upward gravity makes the player fall toward the top, where the GravityChangeTop tile
            // sets it back to downward.
            Physics2D.gravity = new Vector2(0, 9.8f);
            audioSource.PlayOneShot(sound1);
        }
        if (collision.gameObject.tag == "GravityChangeTop")
        {
            Vector2 forceDirection = new Vector2(0, -0.3f);
            Vector2 force = boundForce * forceDirection;
            myRigidBody.AddForce(force, ForceMode2D.Impulse);
            Physics2D.gravity = new Vector2(0, -9.8f);
            audioSource.PlayOneShot(sound1);
        }

        if (collision.gameObject.tag == "Enemy")
        {

            resetFlag = 1;
            myLapTimer.LapTimeReset();
            resetFlag = 0;
            myCount.Addscore();
            // Restoring gravity and then zeroing velocity means the player starts again at
            // startPos with no leftover momentum and falling down.
            Physics2D.gravity = new Vector2(0, -9.8f);
            transform.position = startPos;
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (collision.gameObject.tag == "Finish1")
        {
            Physics2D.gravity = new Vector2(0, -9.8f);

            // Progress only ever rises, so clearing an earlier stage again never locks later ones.
            if (unlockedStage < 2)
            {
                unlockedStage = 2;
            }
            // A stored 0 means no record yet, so the first clear always records. After that only a
            // faster time replaces it; for example a best of 12.3 and a lap of 10.1 store 10.1.
            if (BestTime[0] == 0.0f || BestTime[0] > LapTimer.countLapTime)
            {
                BestTime[0] = LapTimer.countLapTime;
            }
            //変数をセーブする
            PlayerPrefs.SetFloat("SaveBestTime1", BestTime[0]);
            PlayerPrefs.SetInt("SaveStageClear", unlockedStage);
            // Destroy takes effect at the end of the frame, so StageClear on the next line still
            // runs.
            Destroy(gameObject);
            myManager.StageClear();
        }
        if (collision.gameObject.tag == "Finish2")
        {
            Physics2D.gravity = new Vector2(0, -9.8f);

            if (unlockedStage < 3)
            {
                unlockedStage = 3;
            }
            if (BestTime[1] == 0.0f || BestTime[1] > LapTimer.countLapTime)
            {
                BestTime[1] = LapTimer.countLapTime;
            }

            PlayerPrefs.SetFloat("SaveBestTime2", BestTime[1]);
            PlayerPrefs.SetInt("SaveStageClear", unlockedStage);
            Destroy(gameObject);
            myManager.StageClear();
        }
        if (collision.gameObject.tag == "Finish3")
        {
            Physics2D.gravity = new Vector2(0, -9.8f);

            if (unlockedStage < 4)
            {
                unlockedStage = 4;
            }
            if (BestTime[2] == 0.0f || BestTime[2] > LapTimer.countLapTime)
            {
                BestTime[2] = LapTimer.countLapTime;
            }
            PlayerPrefs.SetFloat("SaveBestTime3", BestTime[2]);
            PlayerPrefs.SetInt("SaveStageClear", unlockedStage);
            Destroy(gameObject);
            myManager.StageClear();
        }
        if (collision.gameObject.tag == "Finish4")
        {
            Physics2D.gravity = new Vector2(0, -9.8f);

            // Clearing the last stage sets 5, which makes Title show TitleText[3] and lets its
            // stage loop reach every stage image.
            if (unlockedStage < 5)
            {
                unlockedStage = 5;
            }
            if (BestTime[3] == 0.0f || BestTime[3] > LapTimer.countLapTime)
            {
                BestTime[3] = LapTimer.countLapTime;
            }
            PlayerPrefs.SetFloat("SaveBestTime4", BestTime[3]);
            PlayerPrefs.SetInt("SaveStageClear", unlockedStage);
            Destroy(gameObject);
            myManager.StageClear();
        }
    }

}
