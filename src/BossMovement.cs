using UnityEngine;

// This is set up as an abstract class (pseudo interface) to allow boss scripts to have the 
// flexibility to have there own functionallity and not conform to a certain function lineup.
public abstract class BossMovement : MonoBehaviour {

	private float baseSpeed;
	public bool canMove = true;
	public bool mainHalted = true;
	
	// This provides functionality specific to boss objects
	// Stop boss from moving
	public void Halt(bool stop) {
		canMove = !stop;
		if(!mainHalted) {
			if(stop) {
				Stop();
			}
			else
			{
				Move();
			}
		}
		else
		{
			Stop();
		}
	}
	
	// Stop
	public void MainHalt(bool stop) {
		mainHalted = stop;
		if(stop || !canMove) {
			Stop();
		}
		else if(canMove)
		{
			Move();
		}
	}
	
	// Start
	public abstract void Move();
	
	// Stop
	public abstract void Stop();
	
	/// <summary>
	/// baseSpeed is stored first so BaseSpeed keeps the setup value after later SetSpeed calls. The
	/// animation is set before the speed.
	/// </summary>
	public void Setup(float moveSpeed, string anim) {
		baseSpeed = moveSpeed;
		SetMovementAnimation(anim);
		SetSpeed(moveSpeed);
	}
	
	#region Overwritten for functionality
	// These next functions provide ability to define a property type function
	// Useful since default functions are messy and require int/string parameter for basic calls to retrieve information
	// (pre .NET 3.5, cannot overwrite properties as abstract)
	public float MovementSpeed {
		get {return GetSpeed();}
		set {SetSpeed(value);}
	}
	
	public float BaseSpeed {
		get{return baseSpeed;}
	}
	#endregion
	
	#region Function declarations to be used in editing concreate classes but cannot be abstract (limitations of limitless though for 3.5) - pseudi (sick) interfaces
	// Change speed
	public abstract void SetSpeed(float Speed);
	
	public abstract void SetMovementAnimation(string anim);
	
	// Get
	public abstract float GetSpeed();
	
	// Check
	public abstract bool IsMoving();
	
	// Aggregate of Move + Destination set
	public abstract void SetNextMove(Vector3 destination, string ArrivalAction);
	#endregion
}
