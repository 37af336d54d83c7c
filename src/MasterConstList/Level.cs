namespace MasterConstList
{
	/// <summary>
	/// Tutorial steps that have their own layout in TutorialConstants; each value is the step
	/// number (tutorialProgression) that Waves.Tutorial shows.
	/// </summary>
	public enum Level
	{
		F_TUTORIAL_INTRO = 1,
		F_TUTORIAL_ARROWS_AND_MATCH_III = 3,
		F_TUTORIAL_RUNE_TYPES = 4,
		F_TUTORIAL_GO_FORWARD = 5,
		F_TUTORIAL_GOLD_BAR = 6,
		F_TUTORIAL_HEALTH_BAR = 7,
		F_TUTORIAL_CLICK_COIN = 9,
		F_TUTORIAL_FINISHED = 12,
	}
}
