/*
 * Runs the title screen: it picks the title image for the system language and keeps the start
 * button hidden while a coroutine waits for DataStorage to finish reading. Pressing start plays a
 * sound, fades the screen to dark and then loads the event scene or the guild home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//ボタン、テキストを扱う場合は　UnityEngin.UI　を追加する
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainTitle : MonoBehaviour {

	public Image 	image_Title;
	public GameObject	button_Start;
	public GameObject	image_Start;
	public GameObject	image_load;
	public GameObject	image_Fade;

	private AudioSource se_title;

	private DataStorage DataSto;

	public void Awake ()
	{
		// 垂直同期設定を無効にする。
		QualitySettings.vSyncCount = 0;
		// アプリケーションのフレームレートを設定する。30fps
		Application.targetFrameRate = 30;

		// マルチタッチを無効にする。
		Input.multiTouchEnabled = false;
	}

	void Start () {

		//システム言語取得
		string language = Application.systemLanguage.ToString();

		//表示する文字列を変更
		if(language == "Japanese")
			image_Title.sprite = Resources.Load <Sprite>( "MainTitle/main_title_jp" );
		else
			image_Title.sprite = Resources.Load <Sprite>( "MainTitle/main_title_en" );
		
		// The start button stays hidden until DataStorageRead shows it, so no scene can be loaded
		// before the data is read.
		button_Start.SetActive (false);
		image_Start.SetActive (false);
		image_load.SetActive (true);

		image_Fade.SetActive (false);

		se_title = this.GetComponent<AudioSource> ();

		//ゲームパラメータ読込
		DataSto = GameObject.Find ("DataStorage").GetComponent<DataStorage>();
		AudioSource se_main = GameObject.Find ("/Main Camera").GetComponent<AudioSource> ();
		se_main.volume = DataSto.sound_volume;

		//データ読み込み
		StartCoroutine("DataStorageRead");

	}

	public void BtnStart()
	{
		//SE再生
		se_title.PlayOneShot(se_title.clip);

		//イベント中であればイベントフォームを表示
		if(DataSto.eventName != string.Empty)
			StartCoroutine ("MLoadScene", "EventForm");
		else
			StartCoroutine ("MLoadScene", "Guild_Home");
	}

	//--------------
	// ステータス設定
	//--------------
	private IEnumerator DataStorageRead()
	{
		// Checks the read state every 0.1 seconds and gives up never, so the screen stays on
		// loading if the read never finishes.
		while(!DataSto.ReadState())
			yield return new WaitForSeconds(0.1f);

		image_Start.SetActive (true);
		image_load.SetActive (false);
		button_Start.SetActive (true);
	}

	//-------------
	// フェードアウト
	//-------------
	private IEnumerator MLoadScene(string form)
	{
		image_Fade.SetActive (true);
		float alpha = 0;
		// Alpha rises by 15 on each step, from 0 to 255 in 17 steps. The clamp keeps alpha/255 at
		// no more than 1, and the scene loads once the fade colour is fully opaque.
		while (alpha < 255)
		{
			alpha = alpha + 15;
			if(alpha > 255)
				alpha = 255;
			image_Fade.GetComponent<Image>().color = new Color(20.0f/255, 20.0f/255, 20.0f/255, alpha/255);
			yield return new WaitForSeconds(0.01f);
		}

		SceneManager.LoadScene(form);
	}
}
