/*
 * Cycles a Text's colour around the hue wheel through six phases selected by flg. Each phase ramps
 * one channel by 40 while the other two stay at 0 or 255, and flg wraps from 5 back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColor_Rainbow : MonoBehaviour
{

	private Text mainText;
	float color_R;
	float color_G;
	float color_B;
	int flg;
	float timeElapsed;

	void Awake()
	{
		mainText = GetComponent<Text>();
		color_R = 0;
		color_G = 0;
		color_B = 255;
		flg = 0;
		// Set above the 0.02 s threshold so the first Update applies blue immediately.
		timeElapsed = 1;
	}

	void Update()
	{
		timeElapsed += Time.deltaTime;//前のUpdate処理からどれぐらい時間が経過しているか足している
		if (timeElapsed > 0.02f)
		{//timeElapsedが0.02超えたら色を変化させる
			// Stepping by 40 from 0 gives 40, 80 … 240, then 280 clamps to 255, so each phase
			// lasts seven ticks.
			float num = 40;
			mainText.color = new Color(color_R/255, color_G/255, color_B/255, 1);//テキストに色を反映する
			switch (flg)
			{
				case 0:///////青~水色(青の値が255であり赤の値が0である状態から、緑の値を0から255に増やす)
					color_G += num;//G（緑）を数値を+する
					if (color_G > 255)
					{
						color_G = 255;
						flg = 1;
					}
					break;
				case 1:///////水色~緑(緑の値が255であり赤の値が0である状態から、青の値を255から0に減らす)
					color_B -= num;//　B（青）を数値を-する
					if (color_B < 0)
					{
						color_B = 0;
						flg = 2;
					}
					break;
				case 2:///////緑~黄(青の値が0であり緑の値が255である状態から、赤の値を0から255に増やす)
					color_R += num;//　R（赤）を数値を+する
					if (color_R > 255)
					{
						color_R = 255;
						flg = 3;
					}
					break;
				case 3:///////黄~赤(赤の値が255であり青の値が0である状態から、緑の値を255から0に減らす)
					color_G -= num;//　G（緑）を数値を-する
					if (color_G < 0)
					{
						color_G = 0;
						flg = 4;
					}
					break;
				case 4:///////赤~紫(緑の値が0であり赤の値が255である状態から、青の値を0から255に増やす)
					color_B += num;//　B（青）を数値を+する
					if (color_B > 255)
					{
						color_B = 255;
						flg = 5;
					}
					break;
				case 5:///////紫~青(青の値が255であり緑の値が0である状態から、赤の値を255から0に減らす)
					color_R -= num;//　R（赤）を数値を-する
					if (color_R < 0)
					{
						color_R = 0;
						flg = 0;
					}
					break;
			}
			// Reset to zero rather than reduced by 0.02, so at most one step happens per frame and
			// the cycle speed depends on the frame rate.
			timeElapsed = 0f;//時間計測時間リセット
		}
	}
}
