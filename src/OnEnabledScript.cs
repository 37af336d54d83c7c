/*
 * Sends the named message to the target object, or to this object, each time it is enabled.
 */
using UnityEngine;

public class OnEnabledScript : MonoBehaviour {
	public GameObject target;
	public string functionName;
	
	void Awake () {
		if(target == null) {
			target = this.gameObject;
		}
	}
	void OnEnable () {
		if(functionName != string.Empty) {
			target.SendMessage(functionName);
		}
	}
}
