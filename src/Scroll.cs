/// <summary>
/// A bestiary scroll dropped by a mob; taking it adds the scroll to the profile
/// (GameSettings.AddScroll).
/// </summary>
public class Scroll : Drop
{
	public bool tutorialScroll;
	private string mobName;

	public void SetScroll(string mobName)
	{
		this.mobName = mobName;
		// Every place that drops a scroll names it here, so each scroll dropped is counted as seen.
		((GameSettings)UnityEngine.GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.beastScrollsSeen++;
	}

	protected override bool Tutorial { get { return tutorialScroll; } }
	protected override string CollectionSound { get { return "Scroll Collection"; } }
	protected override string CollectionEffect { get { return MasterConstList.ResourcePaths.ScrollCollectionPE; } }

	protected override void Collect(GameSettings gameSettings)
	{
		gameSettings.AddScroll(mobName);
	}
}
