using UnityEngine;

/// <summary>
/// What a mob leaves behind for the player to click: a running drop expires after
/// SizeConstants.Gold_Expire_Timer, while a tutorial drop stays until clicked and then moves the
/// tutorial on. It is taken when the click ends, so a tutorial step it opens that waits for a click
/// (step 22) is not ended by this click. Scroll and Gold say what taking it gives.
/// </summary>
public abstract class Drop : MonoBehaviour
{
	public bool running = true;
	private float age;

	// The tutorial flag, the sound purpose and the effect of the drop.
	protected abstract bool Tutorial { get; }
	protected abstract string CollectionSound { get; }
	protected abstract string CollectionEffect { get; }
	protected abstract void Collect(GameSettings gameSettings);

	void Update()
	{
		if (!running)
			return;
		age += Time.deltaTime;
		if (age >= MasterConstList.SizeConstants.Gold_Expire_Timer)
			Destroy(gameObject);
	}

	void OnMouseUp()
	{
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		Collect(gameSettings);
		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound(CollectionSound);
		Instantiate(Resources.Load(CollectionEffect), transform.position, Quaternion.identity);
		if (Tutorial)
			((Waves)GameObject.FindWithTag("Waves").GetComponent("Waves")).Tutorial(gameSettings.IncreaseTutProgression());
		Destroy(gameObject);
	}
}
