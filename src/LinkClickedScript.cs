/*
 * On click, opens webLink in the browser unless it is empty or the build is a web player.
 */
using UnityEngine;

public class LinkClickedScript : MonoBehaviour {
    public string webLink;
	

    void OnClick()
    {
        if (webLink != string.Empty && !Application.isWebPlayer)
        {
            Application.OpenURL(webLink);
        }
    }
}
