using UnityEngine;

public class PauseBossScript : MonoBehaviour {
	
	public string bossName;
	
	void Start () {
	}
	
	/// <summary>
	/// Pauses or resumes each part in turn. BossHealth and BossMainAI must be present, and
	/// BossCallout must be present on every boss but Thargor.
	/// </summary>
	public void PauseBoss(bool pause) {
		((BossHealth)gameObject.GetComponent("BossHealth")).Pause(pause);
		if(bossName != "Thargor") {	// Thargor doesnt have callout
			((BossCallout)gameObject.GetComponent("BossCallout")).Pause(pause);
		}
		((BossMainAI)gameObject.GetComponent("BossMainAI")).Pause(pause);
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
