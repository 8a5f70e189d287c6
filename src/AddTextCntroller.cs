/*
 * Shows a floating score change. Once another script sets AddPoint, Update styles the text and
 * starts a coroutine that slides it and then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddTextCntroller : MonoBehaviour {

	public Text AddText;
	[System.NonSerialized] public string AddPoint = string.Empty;

	private void Update () {

		// AddPoint is cleared after use, so each value starts exactly one animation. A leading
		// minus shows it red and moving down; anything else gets a plus sign, turns blue and moves
		// up.
		if (AddPoint != string.Empty)
		{
			if (AddPoint.Substring(0, 1) == "-")
			{
				AddText.text = AddPoint;
				AddText.color = new Color(1, 0, 0, 1);
				StartCoroutine("GetEffect2");
			}
			else {
				AddText.text = "+" + AddPoint;
				AddText.color = new Color(0, 0, 1, 1);
				StartCoroutine("GetEffect");
			}
			AddPoint = string.Empty;
		}
	}

	private IEnumerator GetEffect()
	{
		float posX = transform.localPosition.x;
		float posY = transform.localPosition.y;
		float addY = 2.2f;
		// The step shrinks from 2.2 by 0.1 over 20 steps, ending at 0.3, for a total rise of 25
		// local units. The text then stays 0.7 seconds before its object is removed.
		for (int i = 0; i < 20; i++)
		{
			posY += addY;
			addY -= 0.1f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.7f);
		Destroy(this.gameObject);
	}

	private IEnumerator GetEffect2()
	{
		float posX = transform.localPosition.x;
		float posY = transform.localPosition.y;
		float addY = 2.2f;
		// Mirrors GetEffect but drops 25 units instead of rising.
		for (int i = 0; i < 20; i++)
		{
			posY -= addY;
			addY -= 0.1f;
			transform.localPosition = new Vector3(posX, posY, 0);
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.7f);
		Destroy(this.gameObject);
	}
}
