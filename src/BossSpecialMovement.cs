/*
 * Carries the boss and its shadow in a straight line to a given point, then hands an arrival
 * action back to BossMainAI. SetNextMove sets the unit direction, the remaining distance and the
 * facing, and starts the walk at once or after the pause flag clears. Update moves both objects
 * each frame and, once the distance is used up, calls OnArrival.
 */
using UnityEngine;
using System.Collections;

public class BossSpecialMovement : BossMovement
{
	private float speed;
	private Vector3 direction;
	private bool isMoving;
	public float distanceLeft;
	private string WalkAnimation;
	private string onArrival;
	public GameObject shadow;
	public bool isPaused;

	void Awake()
	{
		speed = 0;
		isMoving = false;
		direction = Vector3.right;
		distanceLeft = 0;
		onArrival = string.Empty;
	}

	// Update is called once per frame
	void Update () 
	{
		if (isMoving && !isPaused)
		{
			// The final step can pass the destination by up to one frame's movement before this
			// check stops it.
			if(distanceLeft <= 0)
			{				
				isMoving = false;
				OnArrival();
			}
			else
			{
				// The step is (5 - speed) units per second, so speed 1 gives 4 units per second
				// and speed must stay below 5 for the trip to advance.
				shadow.transform.Translate(direction * Time.deltaTime * (5 - speed), Space.World);
				transform.Translate(direction * Time.deltaTime * (5 - speed), Space.World);
				distanceLeft -= (Time.deltaTime * (5 - speed));
			}
		}
		
	}

	public void Pause(bool pause)
	{
		isPaused = pause;
	}

	public override bool IsMoving()
	{
		return isMoving;
	}
	
	public override void SetSpeed(float Speed)
	{
		speed = Speed;
	}
	
	public override void Move()
	{
		// Move and Stop set the pause flag: Move lets travel go, Stop holds it.
		isPaused = false;
	}
	
	public override void Stop()
	{
		isPaused = true;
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
		// The shadow is unparented for the trip so that moving the boss does not move it a second
		// time; OnArrival parents it back.
		shadow.transform.parent = transform.parent;
		FindDirection(destination);
		LookAtDestination(destination);
		float dY = Mathf.Abs(transform.position.y - destination.y);
		float dX = Mathf.Abs(transform.position.x - destination.x);
		float dZ = Mathf.Abs(transform.position.z - destination.z);
		// The full 3D distance along direction, which is used to end the trip.
		distanceLeft = Mathf.Sqrt(dY * dY + dX * dX + dZ * dZ);
		

		onArrival = ArrivalAction;

		// WaitToMove checks the pause flag every 0.1 s and starts walking once Move clears it.
		if(isPaused)
			StartCoroutine(WaitToMove());
		else
			GoForth();
	}

	IEnumerator WaitToMove()
	{
		while(isPaused)
			yield return new WaitForSeconds(0.1f);
		GoForth();
	}

	private void GoForth()
	{
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayLoopAnimation(WalkAnimation);
		isMoving = true;
	}

	private void OnArrival()
	{
		// Restores a fixed facing after LookAtDestination turned the boss during travel.
		transform.rotation = Quaternion.Euler(0,65,0);
		shadow.transform.parent = transform;
		((BossMainAI)gameObject.GetComponent("BossMainAI")).YourTurn(onArrival);
	}

	void LookAtDestination(Vector3 destination)
	{
		Transform bossTrans = transform;
		Vector3 bossLook = new Vector3(destination.x,bossTrans.position.y,destination.z);
		bossTrans.LookAt(bossLook);
	}

	void FindDirection( Vector3 destination )
	{
		direction = destination - transform.position;
		distanceLeft = direction.magnitude;
		direction /= distanceLeft;
	}
}
