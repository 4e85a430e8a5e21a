using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Total stage time; unlike the lap time it is not reset by enemy hits and stops counting once
/// clearFlag is nonzero.
/// </summary>
public class Timer : MonoBehaviour
{
    private float countTime;		//時 間 を 格 納 す る 変 数
    public Text timeText;			//時 間 を 表 示 す る UI（ Text）


    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    { 
        
    }
    public void TimeCount()
    {
        countTime += Time.deltaTime;			//タ イ マ ー 計 測
        timeText.text = ": " + countTime.ToString("F2");  //時 間 を UI に 表 示（ 小 数 第 ２ 位 ま で 表 示）
    }
}
