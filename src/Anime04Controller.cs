/*
 * Makes a character wander on a grid. After each wait, Update picks a random direction that keeps
 * it inside bounds and starts a coroutine that slides it half a unit while setting the animator's
 * direction parameter. moveFlg blocks a new move until the running coroutine clears it. ModeSwitch
 * sets the next wait: none in AdsMode, four seconds otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Anime04Controller : MonoBehaviour {

	public bool AdsMode;
	Animator animetor;

	private float moveTime;
	private float posX;
	private float posY;
	private bool moveFlg;

	void Awake(){

		AdsMode = false;
		moveFlg = false;
		animetor = GetComponent<Animator>();

	}

	void Start () {

		posX = 0.0f;
		posY = 0.3f;
		this.transform.localPosition = new Vector3(posX, posY, 0f);

		moveTime = 2.0f;

	}
	
	// Update is called once per frame
	void Update () {

		moveTime -= Time.deltaTime;
		if (moveTime <= 0 && !moveFlg)
		{
			moveFlg = true;
			int direction = 0;
			bool loop = true;
			// Rounding to one decimal removes the drift left by ten 0.05 steps, so the bound
			// checks compare exact grid values such as -1.2 rather than -1.1999.
			posX = float.Parse(posX.ToString("f1"));
			posY = float.Parse(posY.ToString("f1"));
			// Draws again until a direction passes its bound. X stays within -2.5 to 2.5 and Y,
			// starting from 0.3, within -1.2 to 2.3. Every grid point allows at least one
			// direction, so the loop ends.
			while (loop) {
				direction = UnityEngine.Random.Range(0, 4);
				switch (direction)
				{
					case 0:
						if (posY > -1.2f) {
							loop = false;
							StartCoroutine("move_B");
						}				
						break;
					case 1:
						if (posX < 2.5f) {
							loop = false;
							StartCoroutine("move_R");
						}
						break;
					case 2:
						if (posX > -2.5f) {
							loop = false;
							StartCoroutine("move_L");
						}
						break;
					case 3:
						if (posY < 2.3f) {
							loop = false;
							StartCoroutine("move_T");
						}
						break;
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
			moveTime = 4;
		}
	}

	private IEnumerator move_B()
	{
		animetor.SetInteger("anime04_direction", 0);
		for (int i = 0; i < 10; i++)
		{
			posY -= 0.05f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}

	private IEnumerator move_R()
	{
		animetor.SetInteger("anime04_direction", 1);
		for (int i = 0; i < 10; i++)
		{
			posX += 0.05f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}

	private IEnumerator move_L()
	{
		animetor.SetInteger("anime04_direction", 2);
		for (int i = 0; i < 10; i++)
		{
			posX -= 0.05f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}

	private IEnumerator move_T()
	{
		animetor.SetInteger("anime04_direction", 3);
		for (int i = 0; i < 10; i++)
		{
			posY += 0.05f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.02f);
		}
		moveFlg = false;
	}
}
