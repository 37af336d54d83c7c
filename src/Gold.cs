using UnityEngine;

/// <summary>
/// A gold pile dropped by a mob: amount and tier (1 to 4). Clicking it adds the gold
/// (GameSettings.AddGold); a running drop expires after SizeConstants.Gold_Expire_Timer, while a
/// tutorial drop stays until clicked and then moves the tutorial on.
/// </summary>
public class Gold : MonoBehaviour
{
	public bool running = true;
	public bool tutorialGold;
	private int amount;
	private int type;
	private float age;
	private bool collected;

	public void SetGold(int amount, int type)
	{
		this.amount = amount;
		this.type = type;
	}

	void Update()
	{
		if (!running)
			return;
		age += Time.deltaTime;
		if (age >= MasterConstList.SizeConstants.Gold_Expire_Timer)
			Destroy(gameObject);
	}

	void OnMouseDown()
	{
		if (collected)
			return;
		collected = true;
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		gameSettings.AddGold(amount, type);
		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Gold Pile Collection");
		Instantiate(Resources.Load(MasterConstList.ResourcePaths.GoldCollectionPE), transform.position, Quaternion.identity);
		if (tutorialGold)
			((Waves)GameObject.FindWithTag("Waves").GetComponent("Waves")).Tutorial(gameSettings.IncreaseTutProgression());
		Destroy(gameObject);
	}
}
