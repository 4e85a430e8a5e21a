using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lap time is static so Player and GameManager can read and reset it without a reference.
/// </summary>
public class LapTimer : MonoBehaviour
{
    public static float countLapTime;
    public Text lapTimeText;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called from Player.FixedUpdate, so deltaTime there is the fixed step.
    /// </summary>
    public void LapTimeCount()
    {
        countLapTime += Time.deltaTime;
        lapTimeText.text = ": " + countLapTime.ToString("F2");
    }

    public void LapTimeReset()
    {
        countLapTime = 0.0f;
    }
}
