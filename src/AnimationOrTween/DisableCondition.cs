namespace AnimationOrTween
{
	/// <summary>
	/// What to do when playback is finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Disable the panel that's being animated.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not do anything, leave the animation there.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// If playing forward, disable the panel that's being animated.
		/// </summary>

		DisableAfterForward = 1,
	}
}
