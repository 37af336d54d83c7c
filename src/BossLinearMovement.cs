using UnityEngine;

public class BossLinearMovement : BossMovement
{
	
	private float speed;
	private bool movingForward;
	public string WalkAnimation;
	
	private float distancePushed;       // Keeps track of how much we've moved the boss
	private bool isPushing;
	private float maxPushDistance = 5.0f;  // The distance through which the boss should be pushed
	
	// Update is called once per frame
	void Update () 
	{
		if(movingForward)
		{
			float dist = (speed * Time.deltaTime);
			// Walks along local +x at the set speed.
			transform.Translate(Vector3.right * dist);
		}
		else if (isPushing)
		{
			Transform tr = transform;
			float dist = 5.0f;
			// Pushback runs at a fixed 5 units per second whatever the walk speed.
			tr.Translate(new Vector3(-1,0,0) * dist * Time.deltaTime);
			// Keep track of how far we've pushed the boss
			distancePushed += dist * Time.deltaTime;
			// The boss is never pushed past x = -11.5.
			if (tr.position.x < -11.5f)	{ tr.position = new Vector3(-11.5f, tr.position.y, tr.position.z); }
			
			// Do we need to stop?
			if (distancePushed >= maxPushDistance)
			{
				
				isPushing = false;
				movingForward = true;
			}
		}
	
	}
	
	public override bool IsMoving()
	{
		return movingForward;
	}
	
	public override void SetSpeed(float Speed)
	{
		speed = Speed;
	}

	public override void Move()
	{
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayLoopAnimation(WalkAnimation);
		movingForward = true;
	}
	
	public override void Stop()
	{

		movingForward = false;
	}

	public override void SetMovementAnimation(string anim)
	{
		WalkAnimation = anim;
	}

	public override float GetSpeed()
	{
		return speed;
	}

	public override void SetNextMove(Vector3 destination, string ArrivalAction)
	{

	}
	
	public void Push()
	{
		if(mainHalted)
			MainHalt(false);
		// Move starts the walk animation; clearing movingForward right after makes Update push
		// back instead of walking.
		Move();
		movingForward = false;
		isPushing = true;
		// After 5 units of pushback the boss walks forward again.
		distancePushed = 0f;
	}
}
