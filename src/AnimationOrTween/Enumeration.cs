namespace AnimationOrTween
{
	/// <summary>
	/// How the tween should behave when the tweening action is triggered.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	};

	/// <summary>
	/// What will happen if the tweening finishes and the direction has not been reversed (the tween is at the end position).
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values follow Direction: 1 disables after a forward play, -1 after a reverse play.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	};

	/// <summary>
	/// What will happen if the tween we have becomes enabled, and the GameObject gets activated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Chooses whether activating the GameObject also enables and plays the tween.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	};

	/// <summary>
	/// Forward means play the tween in its set direction (at start and goes to end).
	/// Reverse means play the tween in the opposite direction (at end and goes to start).
	/// Toggle means play the tween forward when at start, and reverse when at end.
	/// For instance, a tween that moves an object from A to B upon activation and B to A on deactivation is a toggle.
	/// A tween that moves it to B and then fades away is not, since the reverse of that is not the same thing.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction; zero means pick by the current end.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	};
}
