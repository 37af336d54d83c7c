/// <summary>
/// A gold pile dropped by a mob: amount and tier (1 to 4); taking it adds the gold
/// (GameSettings.AddGold).
/// </summary>
public class Gold : Drop
{
	public bool tutorialGold;
	private int amount;
	private int type;

	public void SetGold(int amount, int type)
	{
		this.amount = amount;
		this.type = type;
	}

	protected override bool Tutorial { get { return tutorialGold; } }
	protected override string CollectionSound { get { return "Gold Pile Collection"; } }
	protected override string CollectionEffect { get { return MasterConstList.ResourcePaths.GoldCollectionPE; } }

	protected override void Collect(GameSettings gameSettings)
	{
		gameSettings.AddGold(amount, type);
	}
}
