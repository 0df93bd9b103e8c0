namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed, so a direction can be used as a -1 or +1 multiplier.
		/// </summary>
		Reverse = -1,	// Play animation backwards
		Toggle = 0,	// Toggle existing direction between forward and reverse
		Forward = 1,	// Force it to be a forward direction and play from beginning(if backwards) or continue (if forward already)
	}

	/// <summary>
	/// Condition that triggers the animation.
	/// IMPORTANT: Use these over bools, even though it's the same difference. The enum allows for compact Inspector-friendly code.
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
	}

	/// <summary>
	/// Required condition of the object that is being activated before is can be played.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Condition that must be met for an object to be deactivated when the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
