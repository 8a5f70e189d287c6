/*
 * Makes a Text pulse between bright and dark red. Each time more than 0.1 s has passed, it applies
 * the current red level, then steps it by 25 down to 80 or up to 255, reversing at each bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColor_Boss : MonoBehaviour
{

	private Text mainText;
	float color_R;
	bool flg;
	float timeElapsed;

	void Awake()
	{
		mainText = GetComponent<Text>();
		color_R = 255;
		flg = true;
		timeElapsed = 1;
	}

	void Update()
	{
		timeElapsed += Time.deltaTime;//前のUpdate処理からどれぐらい時間が経過しているか足している
		if (timeElapsed > 0.1f)
		{//timeElapsedが0.1超えたら点滅させる
			// The colour applied here is the level before this tick's step, so the display trails
			// the counter by one step.
			mainText.color = new Color(color_R/255, 0/255, 0/255, 1);//テキストに色を反映する
			if (flg)
			{//フラグが真の時
				color_R -= 25f;//R（赤）を数値を-する
				if (color_R < 80)
				{
					color_R = 80;
					flg = false;
				}
			}
			else
			{//フラグが偽の時
				color_R += 25f;//R（赤）を数値を+する
				if (color_R > 255)
				{
					color_R = 255;
					flg = true;
				}
			}
			timeElapsed = 0f;//時間計測時間リセット
		}
	}
}
