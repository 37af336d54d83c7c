using UnityEngine;

public class PauseBossScript : MonoBehaviour {
	
	public string bossName;
	
	void Start () {
	}
	
	/// <summary>
	/// Pauses or resumes each part in turn. BossHealth must be present, BossMainAI on every boss
	/// but Super Dorc, and BossCallout on every boss but Thargor.
	/// </summary>
	public void PauseBoss(bool pause) {
		((BossHealth)gameObject.GetComponent("BossHealth")).Pause(pause);
		if(bossName != "Thargor") {	// Thargor doesnt have callout
			((BossCallout)gameObject.GetComponent("BossCallout")).Pause(pause);
		}
		if(bossName != "Super Dorc") ((BossMainAI)gameObject.GetComponent("BossMainAI")).Pause(pause);	// Super Dorc is no BossMainAI
		// Bosses with their own extra script also get that script paused. Any other name needs
		// nothing more.
		switch (bossName) {
		case "Super Dorc":
			((SuperDorc)gameObject.GetComponent("SuperDorc")).Pause(pause);
			break;
		case "Master Void Minion":
			((MasterVoidMinion)gameObject.GetComponent("MasterVoidMinion")).Pause(pause);
			break;
		case "Thargor":
			((Thargor)gameObject.GetComponent("Thargor")).Pause(pause);
			break;
		default:
			break;
		}
	}
}
