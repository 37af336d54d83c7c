/*
 * Walks the rat rightward at 0.75 units per second until it reaches x = -2, then switches it from
 * Walk to Idle. The helper methods turn short names such as "Walk" into clip names such as
 * "Rat@Walk".
 */
using UnityEngine;

public class TeenyGiantRatMovement : MonoBehaviour {
	
	private const string ATK_ANIMATION = "@Attack";
	private const string WALK_ANIMATION = "@Walk";
	private const string HIT_ANIMATION = "@Hit";
	private const string IDLE_ANIMATION = "@Idle";
	
	public float speed;
	
	private string animationNaming;
	
	void Start () {
		animationNaming = "Rat";
		// Overwrites any speed set in the inspector.
		speed = 0.75f;
	}
	
	void Update () {
		Transform tr = transform;
		
		
		if(tr.position.x < StopColumn(tr.position.y)){
			float currDistance = speed * Time.deltaTime;
			
			tr.Translate(Vector3.right * currDistance, Space.World);		

			//*****ANIMATION*****//
			if(!IsPlaying("Walk")){
				SetAnimation("Walk");
			}
		}
		else{
			//*****ANIMATION*****//
			if(IsPlaying("Walk")){
				// Idle is chosen only while Walk is still playing, so any other animation playing
				// at the stop column is left alone.
				SetAnimation("Idle");
			}
		}
	}
	
	//STILL LEFTOVER FROM OTHER TEMPLATE
	private bool IsPlaying(string anim){
		string animationType = animationNaming;
		// Both capitalised and lowercase names are accepted, and an unknown name counts as not
		// playing.
		switch(anim){
			case ("Idle"):
			case ("idle"):
				animationType += IDLE_ANIMATION;
				return animation.IsPlaying(animationType);
			case ("Walk"):
			case ("walk"):
				animationType += WALK_ANIMATION;
				return animation.IsPlaying(animationType);
			case ("Attack"):
			case ("attack"):
				animationType += ATK_ANIMATION;
				return animation.IsPlaying(animationType);
			case ("Hit"):
			case ("hit"):
				animationType += HIT_ANIMATION;
				return animation.IsPlaying(animationType);
			default:
				return false;
		}
	}
	
	private void SetAnimation(string anim){
		switch(anim){
			case ("Idle"):
			case ("idle"):
				string animationType = animationNaming + IDLE_ANIMATION;
				// Play is skipped when the clip is already running, so calling this every frame
				// does not restart it.
				if(!animation.IsPlaying(animationType)) animation.Play(animationType);
				break;
			case ("Walk"):
			case ("walk"):
				animationType = animationNaming + WALK_ANIMATION;
				if(!animation.IsPlaying(animationType)) animation.Play(animationType);
				break;
			case ("Attack"):
			case ("attack"):
				animationType = animationNaming + ATK_ANIMATION;
				if(!animation.IsPlaying(animationType)) animation.Play(animationType);
				break;
			case ("Hit"):
			case ("hit"):
				animationType = animationNaming + HIT_ANIMATION;
				if(!animation.IsPlaying(animationType)) animation.Play(animationType);
				break;
			default:
				break;
		}
	}
	
	private float StopColumn(float Y){
		// The Y argument is not used, so every row stops at x = -2.
		return -2.0f;
	}


}
