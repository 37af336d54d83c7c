/*
 * Destroys a particle effect once its system stops being alive, removing either the whole root
 * object or only this object. It can also play a sound through SFXControl after a delay, picking
 * the call from the gear flag, the start time and the cutoff.
 */
using UnityEngine;
using System.Collections;

public class ParticleEffectScript : MonoBehaviour {
	private bool once;
	public bool destroyThisOnly;
	public bool sfxOnAwake;
	public AudioClip sfx;
	public float sfxDelay;
	public float sfxStartTime;
	/// <summary>
	/// -1 means no cutoff.
	/// </summary>
	public float sfxCutoffTime = -1;
	public bool gear;
	// Use this for initialization
	void Awake () {
		once = true;
	}
	
	void Start () {
		if(sfxOnAwake) {
			StartCoroutine(SFXDelay(sfxDelay));
		}
	}

	void Update () {
		// once stops Death from running again on later frames before the destroy takes effect.
		if(!particleSystem.IsAlive() && once) {
			Death();
		}
	}

	void Death() {
		once = false;
		if(!destroyThisOnly) {
			Destroy(transform.root.gameObject);
		}
		else {
			Destroy(this.gameObject);
		}
	}
	
	IEnumerator SFXDelay(float time) {
		SFXControl ctrl = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
		yield return new WaitForSeconds(time);
		// A start time of 0 plays the sound without an offset.
		if(sfxStartTime == 0) {
			if(gear) {
				ctrl.PlaySound("Gear", sfx, 0.5f);
			}
			else {
				ctrl.PlayPrioritySound(sfx);
			}
		}
		else {
			if(sfxCutoffTime == -1) {
				if(gear) {
					ctrl.PlaySound("Gear", sfx, 0.5f);
				}
				else {
					ctrl.PlayPrioritySound(sfx, sfxStartTime);
				}
			}
			else {
				if(gear) {
					ctrl.PlaySound("Gear", sfx, sfxCutoffTime);
				}
				else {
					ctrl.PlayPrioritySound(sfx, sfxStartTime, sfxCutoffTime);
				}
			}
		}
	}
}
