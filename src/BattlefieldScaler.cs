/*
 * Each frame it widens this object by 7% horizontally when the screen is wider than 4:3, and
 * otherwise resets it to unit scale.
 */
using UnityEngine;

public class BattlefieldScaler : MonoBehaviour {
	
	GameObject obj;
	
	void Start () {
		obj = gameObject;
	}
	
	void Update () {	
		float aspect = (float)Screen.width / (float)Screen.height;
		
		if(aspect > 1.3333334f) {
			obj.transform.localScale = new Vector3(1.07f, 1.0f, 1.0f);
		} else {
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
}
