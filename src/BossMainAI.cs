using UnityEngine;

// This is set up as an abstract class (pseudo interface) to allow boss scripts to have the 
// flexibility to have there own functionallity and not conform to a certain function lineup.
public abstract class BossMainAI : MonoBehaviour {

	public abstract void BarrierUp(bool barrierUp);
	public abstract void Pause(bool pause);
	public abstract void HitAnimation();
	public abstract void DeathAnimation();
	public abstract void Activate(string name);
	public abstract float GetBossWidth();
	public abstract float GetExtra();

	public abstract bool IsDead();
	
	public abstract void YourTurn(string action);
	
	public abstract void Push();
	
	/// <summary>
	/// Hands the selected gear name to the concrete Activate, then clears the selection and
	/// crosshairs.
	/// </summary>
	void OnMouseDown()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		Vector3 courMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		courMousePosition.z = 5.5f;
			if(toolbar.activeGear != string.Empty)
			{
				Activate(toolbar.activeGear);
				toolbar.activeGear = string.Empty;
				toolbar.SetCrosshairs(false, string.Empty);
			}
	}
	
	void OnMouseEnter()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		if(toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado")
		{
			toolbar.SetCrosshairs(true, "Ready");
		}
	}
	
	/// <summary>
	/// Leaving the boss switches the crosshairs to "Waiting" rather than hiding them. "Grenado"
	/// never changes them here.
	/// </summary>
	void OnMouseExit()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		if(toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado")
		{
			toolbar.SetCrosshairs(true, "Waiting");
		}
	}
}
