/*
 * Walks the tutorial goblin to the right until it reaches a fixed column, then switches its walk
 * animation to idle. Start reads the animation prefix from GoblinTutor, so that component must
 * already be on the object. IsPlaying and SetAnimation both build clip names as the prefix
 * followed by a suffix such as "@Walk".
 */
using UnityEngine;

// Requires GoblinTutor
// Just a basic AI to control most monsters in the game
public class GoblinTutorMovement : MonoBehaviour 
{
	// *** ANIMATIONS ***
	private const string ATK_ANIMATION = "@Attack";
	private const string WALK_ANIMATION = "@Walk";
	private const string HIT_ANIMATION = "@Hit";
	private const string IDLE_ANIMATION = "@Idle";
	
	public float speed;		// speed the object is moving

	private GoblinTutor mob; // stores the basic monster structure/information for a goblin
	
	private string mobClass;
	private string animationNaming;

	void Start()
	{
		// Actually such code is done/needed to be done to grab a component..
		mob = (GoblinTutor)gameObject.GetComponent("GoblinTutor");
		mobClass = mob.mobClass;
		animationNaming = MasterConstList.AnimationNaming.GetAnimationName(mobClass, mob.mobName);
		// Overrides any speed set in the inspector, giving 0.75 units per second.
		speed = 0.75f;
	}

	//  --------------------------  sets the object in motion -------------------------------
	void Update() 
	{
		Transform mTrans = gameObject.transform;

		// StopColumn ignores its Y argument and always returns -2, so every goblin stops at x =
		// -2.
		float stopCol = StopColumn(mTrans.position.y); 
		if (mTrans.position.x < stopCol)
		{
			float distance = speed * Time.deltaTime;
			mTrans.Translate(Vector3.right * distance);
			
			if (!IsPlaying("Walk"))				
				SetAnimation("Walk");
		}
		else
		{
			// Idle replaces only the walk clip, so a hit or death clip playing at the column is
			// left to run.
			if (IsPlaying("Walk"))
				SetAnimation("Idle");
		}

	}
	
	private bool IsPlaying(string anim)
	{
		// Each name is accepted capitalised or lower-case; with prefix P, "Walk" checks the clip
		// "P@Walk", and any other name gives false.
		string animToSearch = animationNaming;
		switch(anim)
		{
			case("Idle"):
			case("idle"):
				animToSearch += IDLE_ANIMATION;
				return animation.IsPlaying(animToSearch);
			case("Walk"):
			case("walk"):
				animToSearch += WALK_ANIMATION;
				return animation.IsPlaying(animToSearch);
			case("Attack"):
			case("attack"):
				animToSearch += ATK_ANIMATION;
				return animation.IsPlaying(animToSearch);
			case("Hit"):
			case("hit"):
				animToSearch += HIT_ANIMATION;
				return animation.IsPlaying(animToSearch);
			default:
				break;
		}
		return false;
	}
	
	/// <summary>
	/// Starts the clip only if it is not already playing, which avoids restarting it each frame; an
	/// unknown name does nothing.
	/// </summary>
	private void SetAnimation(string anim)
	{
		switch(anim)
		{
			case("Idle"):
			case("idle"):
				string animIdle = animationNaming + IDLE_ANIMATION;
				if (!animation.IsPlaying(animIdle))		animation.Play(animIdle);
				break;
			case("Walk"):
			case("walk"):
				string animWalk = animationNaming + WALK_ANIMATION;
				if (!animation.IsPlaying(animWalk))		animation.Play(animWalk);
				break;
			case("Attack"):
			case("attack"):
				string animAttack = animationNaming + ATK_ANIMATION;
				if (!animation.IsPlaying(animAttack))		animation.Play(animAttack);
				break;
			case("Hit"):
			case("hit"):
				string animHit = animationNaming + HIT_ANIMATION;
				if (!animation.IsPlaying(animHit))		animation.Play(animHit);
				break;
			default:
				break;
		}
	}
	
	private float StopColumn(float Y)
	{
		return -2.0f;
	}
}
