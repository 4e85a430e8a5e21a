using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts enemy hits for this scene; the score starts at 0 and is redrawn every frame.
/// </summary>
public class CountText : MonoBehaviour
{
    private	int score;			//得 点 を 格 納 す る
    public	Text	scoreText;		//得 点 を 表 示 す る UI（ Text）
    //衝 突 判 定 の あ っ た 回 数（ 得 点 ）を 加 算　
    public void Addscore()
    {
        score++;
    }
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = ": " + score.ToString();	//得 点 を UI に 表 示
    }
}
