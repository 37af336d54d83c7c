using UnityEngine;

/// <summary>
/// A bestiary scroll dropped by a mob. Clicking it adds the scroll to the profile
/// (GameSettings.AddScroll); a running drop expires after SizeConstants.Gold_Expire_Timer, while a
/// tutorial drop stays until clicked and then moves the tutorial on. It is taken when the click
/// ends, so a tutorial step it opens that waits for a click (step 22) is not ended by this click.
/// </summary>
public class Scroll : MonoBehaviour
{
	public bool running = true;
	public bool tutorialScroll;
	private string mobName;
	private float age;
	private bool collected;

	public void SetScroll(string mobName)
	{
		this.mobName = mobName;
	}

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
		if (collected)
			return;
		collected = true;
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		gameSettings.AddScroll(mobName);
		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Scroll Collection");
		Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollCollectionPE), transform.position, Quaternion.identity);
		if (tutorialScroll)
			((Waves)GameObject.FindWithTag("Waves").GetComponent("Waves")).Tutorial(gameSettings.IncreaseTutProgression());
		Destroy(gameObject);
	}
}
