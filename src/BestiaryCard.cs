/*
 * When clicked, it passes this card's name to the NGUIBestiary found two parents up, unless the
 * name is empty.
 */
using UnityEngine;

public class BestiaryCard : MonoBehaviour {

	public string _name;
	public NGUIBestiary _main;
	
	void Start() {
		_main = (NGUIBestiary)gameObject.transform.parent.transform.parent.GetComponent("NGUIBestiary");
	}
	
	void Clicked() {
		if(_name != string.Empty) {
			_main.ShowMob(_name);
		}
	}
}
