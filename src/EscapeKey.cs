using UnityEngine;

/// <summary>
/// Sends functionName on each Escape release, unless any checkActive object is active.
/// </summary>
public class EscapeKey : MonoBehaviour {
    public GameObject target;
    public string functionName;
    public GameObject[] checkActive = new GameObject[0];
    /// <summary>
    /// Reset only in OnEnable and never set in this class, so the key can fire repeatedly.
    /// </summary>
    private bool sent;
	// Use this for initialization

    void OnEnable() {
        sent = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (!sent && Input.GetKeyUp(KeyCode.Escape)) {
            Send();
        }
	}

    void Send() {
        if (string.IsNullOrEmpty(functionName)) {
            return;
        }

        if (target == null) {
            target = gameObject;
        }
        foreach (GameObject g in checkActive) {
            // Any active blocker cancels the send.
            if(g.active) {
                return;
            }
        }
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
