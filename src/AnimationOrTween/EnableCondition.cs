namespace AnimationOrTween
{
	/// <summary>
	/// What to do when playback is initiated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do not do anything, leave the object and tweening as it is currently set.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the panel that will be tweened before actually starting the animation.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Play even while the target is disabled, without enabling it first.
		/// </summary>
		IgnoreDisabledState = 2,
	}
}
