/*
 * Paces a character left and right along X. Whenever the wait ends and no move is running, Update
 * starts a half-unit slide whose direction follows a 16-step cycle held in posCnt. ModeSwitch sets
 * the next wait: none in AdsMode, two seconds otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Anime05Controller : MonoBehaviour {

	public bool AdsMode;
	Animator animetor;

	private float moveTime;
	private float posX;
	private bool moveFlg;
	private int posCnt;
	void Awake(){

		AdsMode = false;
		moveFlg = false;
		animetor = GetComponent<Animator>();

	}

	void Start () {

		posCnt = 0;
		posX = 0.0f;
		this.transform.localPosition = new Vector3(posX, 0f, 0f);

		moveTime = 1.0f;

	}

	// Update is called once per frame
	void Update () {

		moveTime -= Time.deltaTime;
		if (moveTime <= 0 && !moveFlg)
		{
			moveFlg = true;
			posCnt++;
			posX = float.Parse(posX.ToString("f1"));
			// Counts 1 to 4 go left to -2.0, 5 to 12 go right to 2.0, and 13 to 16 return left to
			// 0. Reaching 16 resets the count so the cycle repeats.
			if (posCnt < 5)
			{
				StartCoroutine("move_L");
			} else if (posCnt < 13){
				StartCoroutine("move_R");
			} else if (posCnt < 17){
				StartCoroutine("move_L");
				if (posCnt == 16){
					posCnt = 0;
				}
			}
			ModeSwitch();
		}
	}

	public void ModeSwitch()
	{
		if (AdsMode)
		{
			moveTime = 0;
		}
		else
		{
			moveTime = 2;
		}
	}
	private IEnumerator move_R()
	{
		animetor.SetInteger("anime05_direction", 1);
		for (int i = 0; i < 10; i++)
		{
			posX += 0.05f;
			transform.localPosition = new Vector3(posX, 0, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}

	private IEnumerator move_L()
	{
		animetor.SetInteger("anime05_direction", 2);
		for (int i = 0; i < 10; i++)
		{
			posX -= 0.05f;
			transform.localPosition = new Vector3(posX, 0, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}
}
