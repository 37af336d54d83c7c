using UnityEngine;
using System.Collections;

////////////////////////////////////////////////////////////////////////////////////////
//// Class SpecialRuneScript is used for destroy the special rune after certain time of 
//// generation, let the tower tell the grid and towergrid class to generate more rune on that place
////////////////////////////////////////////////////////////////////////////////////////

public class SpecialRuneScript : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DestroyTimer());
	}
	    
    IEnumerator DestroyTimer()
    {
        // Special runes last five seconds from Start, and while a first-time popup is up.
        yield return new WaitForSeconds(5);
        while(GameObject.Find("FirstTimePopupPanel") != null) { yield return null; }

        // If the rune was already clicked, destroy this script
        Rune rune = (Rune)gameObject.GetComponent("Rune");
        if(rune.specialClicked)
        {
            Destroy(this);
            yield break;
        }

        GameObject gridGO = GameObject.FindWithTag("TowerGrid");
        TowerGrid grid = (TowerGrid)gridGO.GetComponent("TowerGrid");

        Transform tr = transform;

        // Converts the world position to grid cell. A rune at x 9, y 2.3 gives row 3 (3.7
        // truncated) and column 2.
        grid.SpecialRuneTimeout((int)(6 - tr.position.y), (int)(11 - tr.position.x));
    }
}
