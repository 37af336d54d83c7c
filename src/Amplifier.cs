/*
 * Spawns a column of five copies of a given spell prefab beside the amplifier each time Amplify is
 * called. The amplifier is removed when its uses reach zero or sixty seconds after Start,
 * whichever comes first.
 */
using UnityEngine;
using System.Collections;

public class Amplifier : MonoBehaviour {

	private int uses;
	
	void Start()
	{
		uses = 1000;
		// The timer runs independently of uses, so an unused amplifier still disappears after
		// sixty seconds.
		StartCoroutine(TimeUntilDestroy());
	}
	public void Amplify(GameObject obj)
	{
		var ampTransform = transform; //Get the amplifier's transform component
		// Copies sit one unit left of the amplifier at heights +1, +2, 0, -1 and -2 from it, all
		// with the prefab's own rotation.
		if (uses > 0)
		{
			//instantiate 5 copies of the preloaded spell prefab on the amplifier's position
		  Instantiate (obj, new Vector3 (ampTransform.position.x - 1 , ampTransform.position.y + 1, ampTransform.position.z), obj.transform.rotation);
		  Instantiate (obj, new Vector3 (ampTransform.position.x - 1 , ampTransform.position.y + 2, ampTransform.position.z), obj.transform.rotation);
		  Instantiate (obj, new Vector3 (ampTransform.position.x - 1 , ampTransform.position.y, ampTransform.position.z), obj.transform.rotation);
		  Instantiate (obj, new Vector3 (ampTransform.position.x - 1 , ampTransform.position.y -1, ampTransform.position.z), obj.transform.rotation);
		  Instantiate (obj, new Vector3 (ampTransform.position.x - 1 , ampTransform.position.y -2, ampTransform.position.z), obj.transform.rotation);
		
		uses--;
		GameObject.FindWithTag ("SFXControl").GetComponent<SFXControl>().PlaySound("Amplify");
		}
		//destroy if out of uses
		if (uses < 0)
		{
			uses = 0;
		}
		if (uses == 0)
		{
			Death();
		}
	}
	IEnumerator TimeUntilDestroy()
	{
		yield return new WaitForSeconds(60);
		this.Death();
	}
	
	void Death()
	{
		Destroy(gameObject);
	}
}
