/*
 * Drives this object's legacy Animation component and ties each clip to side effects. Play is the
 * single entry point: the clip named animWithEffect arms the AnimationEffect component, while any
 * other clip stops it when animationEffect is set. PlayAttackSound starts a repeating cycle in
 * which PlaySound spawns the attack particle, plays the sound through the object tagged
 * SFXControl, and schedules itself again every atkLength seconds while atking stays true.
 * PlayLoopAnimation clears atking, so the cycle ends at its next check. StartTimer plays a
 * one-shot clip and then either queues the next clip or marks the object to be destroyed.
 */
using System.Collections;
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class AnimationTimer : MonoBehaviour {
	private bool destroyAfter;
	public bool atking;
	public float atkLength;
	public float timeLeft;
	public bool isDorc;
	public string AttackSoundPurpose = string.Empty;
	private AudioClip audioFile;
	public string animationEffect;
	public string animWithEffect;
	[Serializable]
	public class AttackPE {
		public bool Use;
		public Vector3 Position;
		public GameObject PE;
	}
	public AttackPE attackPE;
	public bool IsABoss;

	void Start() {
		atking = false;
		atkLength = 0;
		timeLeft = 0;
	}

	void Update() {
		// destroyAfter is set only by StartTimer with "destroy", so the object is removed once
		// that one-shot clip has finished.
		if (!animation.isPlaying && destroyAfter) {
			Destroy(gameObject);
		}
	}
	
	public void StartTimer(string anim, string nextAnim) {
		Play(anim);
		if (nextAnim == "destroy") {
			destroyAfter = true;
		} else {
			PlayQueued(nextAnim);
		}
	}
	
	public void PlayAttackSound(string atk) {
		// Remembered so repeat sounds line up with each attack cycle; a restarted attack ends the
		// previous repeat chain.
		atkLength = animation[atk].length;
		timeLeft = atkLength;
		Play(atk);
		atking = true;
		StopAllCoroutines();
		// When isDorc is set, the first sound waits 0.5 s into the swing, and later repeats then
		// follow every atkLength.
		if (isDorc) {
			StartCoroutine(PlaySoundDelay(0.5f));
		} else {
			PlaySound();
		}
	}
	public void PlayLoopAnimation(string anim) {
		if (atking) {
			atking = false;
		}
		Play(anim);	
	}
	IEnumerator PlaySoundDelay(float length) {
		yield return new WaitForSeconds(length);
		if (atking) {
			PlaySound();
		}
	}
	void PlaySound() {
		if (attackPE.Use) {
			SpawnAttackPE();
		}
		// With no sound purpose the method returns here, so the particle spawns once and no repeat
		// is scheduled.
		if (AttackSoundPurpose != string.Empty) {
			SFXControl sfx = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
			sfx.PlaySound(AttackSoundPurpose);
		} else {return;}

		if (atking) {
			StartCoroutine(PlaySoundDelay(atkLength));
		}
	}

	void Play(string anim) {
		// The guard matters because StartEffect on an already armed effect fires it at once, so
		// replaying this clip would otherwise trigger the effect early.
		if (anim == animWithEffect) {
			AnimationEffect ae = (AnimationEffect)gameObject.GetComponent("AnimationEffect");
			if (!ae.effectActive && !ae.instanced) {
				ae.StartEffect();
			}
			this.animation.Play(anim);
			return;
		}
        if (animationEffect != string.Empty) {
            AnimationEffect ae = (AnimationEffect)gameObject.GetComponent("AnimationEffect");
            ae.StopEffect();
        }
		// The pattern is anchored at the end of the name, so "X@Attack" matches and "AttackX" does
		// not.
		if (IsABoss && new Regex("Attack$").Match(anim).Success && AttackSoundPurpose != string.Empty) {
            PlaySound();
		}
        this.animation.Play(anim);
	}
	void SpawnAttackPE() {
		Transform monsterT = transform;

		// The offset is added on the world axes and does not turn with the mob's rotation.
		var pos = new Vector3 (monsterT.position.x + attackPE.Position.x, monsterT.position.y + attackPE.Position.y, monsterT.position.z + attackPE.Position.z);

		Instantiate(attackPE.PE, pos, attackPE.PE.transform.rotation);
	}
	public void PlayQueued(string anim) {
		this.animation.PlayQueued(anim);
	}
}
