using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves this object up until it passes Y 4800, then returns to the title; the flag can also be set
/// from outside to end the roll early.
/// </summary>
public class EndRoll : MonoBehaviour
{
    //スクロール速度
    float endingScrollSpeed = 135f;
    //スクロールの限界Y座標
    float endingLimitPos = 4800;

    //エンディングのスクロールを止めるかどうかのフラグ
    public bool isStopEndRoll = false;
    
    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       if(isStopEndRoll)
        {
            SceneManager.LoadScene("Title");
        }
       else
        {

        // At 135 units per second, reaching 4800 from Y 0 takes about 36 seconds.
        if ((transform.position.y) <= endingLimitPos)
            {
                this.transform.position = new Vector2(transform.position.x, transform.position.y + endingScrollSpeed * Time.deltaTime);
            }
            else
            {
                isStopEndRoll = true;

            }
        }

    }
}
