using UnityEngine;
using System.Collections;

/// <summary>
/// Animation effect.
/// 
/// If you need an effect where the GameObject is transforming or attacking and you want to
/// use Effects, this is what you would use. Simply add once to any object
/// with a valid input of [firstDelay]. 
/// 
/// Depending on if you make the effect loop, you may
/// need to input the animation length in the variable 
/// </summary>

public class AnimationEffect : MonoBehaviour {
    public GameObject target;
    public string effectFunction;
    public float firstDelay;
    public bool oneTimeEffect = true;
    public bool effectActive;             //When Animation Of Attack is looping
    public bool instanced;
    public AnimationClip anim;             //When Animation Of Attack is looping
    private float timeDelay;
    
	void Start(){
		if (target == null){
			target = gameObject;
		}
	}
	/// <summary>
	/// First call arms the effect and fires it after firstDelay; later calls while armed fire
	/// immediately, in place of the pending fire.
	/// </summary>
	public void StartEffect() {
		if (effectFunction == string.Empty) {
			return;
		}
		if (!(effectActive || instanced)) {
            // Repeat interval for looping effects is the clip length, so anim must be set before
            // the first call.
            timeDelay = anim.length;
            effectActive = true;
            instanced = true;
            StartCoroutine(EffectDelay(firstDelay));
		} else {
            StopAllCoroutines();
            CallEffect();
		}
	}
    void CallEffect() {
        target.SendMessage(this.effectFunction, gameObject, SendMessageOptions.DontRequireReceiver);

        //Functions Like Firing
        if (!oneTimeEffect) {
            effectActive = true;
            StartCoroutine(EffectDelay(timeDelay));
        }
    }
	public void StopEffect() {
        effectActive = false;
        instanced = false;
        StopAllCoroutines();
	}
    IEnumerator EffectDelay(float time) {
        yield return new WaitForSeconds(time);
        // Checked after the wait so StopEffect cancels a pending fire.
        if (effectActive) {
            CallEffect();
        }
    }
}
