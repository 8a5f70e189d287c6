/*
 * Returns the media ID constant and a test-mode flag that is always false.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MaioController : MonoBehaviour {

    public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";
    public string ZONE_ID = "YOUR_MAIO_ZONE_ID";

    public string Maio_MediaID()
	{
		return MEDIA_ID;
	}

	public bool Maio_TestMode()
	{
		return false;
	}
}
