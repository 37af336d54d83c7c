/*
 * Sets the object's rotation to fixed Euler angles at start and, when DelayBetweenSet is zero or
 * more, sets it again every DelayBetweenSet seconds for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class ForceRotation : MonoBehaviour {
    public Vector3 rotation;
    public float DelayBetweenSet = -1;
	// Use this for initialization
	void Start () {
        transform.rotation = Quaternion.Euler(rotation);
        // The default of -1 applies the rotation once and starts no repeat.
        if (DelayBetweenSet >= 0) {
            StartCoroutine(SetRot(DelayBetweenSet));
        }
	}

    IEnumerator SetRot(float time) {
        while (true) {
            yield return new WaitForSeconds(time);
            transform.rotation = Quaternion.Euler(rotation);
        }
    }
}
