namespace AnimationOrTween
{
	/// <summary>
	/// Trigger condition.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// This condition will be triggered when object is clicked on.
		/// </summary>

		OnClick = 0,

		/// <summary>
		/// This condition will be triggered when the mouse hovers over this object.
		/// </summary>

		OnHover = 1,

		/// <summary>
		/// This condition will be triggered when the mouse/touch is pressed over this object.
		/// </summary>

		OnPress = 2,

		/// <summary>
		/// This condition will be triggered when the mouse hovers over this object.
		/// </summary>

		OnHoverTrue = 3,

		/// <summary>
		/// This condition will be triggered when the mouse stops hovering over this object.
		/// </summary>

		OnHoverFalse = 4,

		/// <summary>
		/// This condition will be triggered when the mouse/touch is pressed over this object.
		/// </summary>

		OnPressTrue = 5,

		/// <summary>
		/// This condition will be triggered when the mouse/touch is released.
		/// </summary>

		OnPressFalse = 6,

		/// <summary>
		/// This condition will be triggered when the object is activated (OnEnable).
		/// </summary>

		OnActivate = 7,

		/// <summary>
		/// This condition will be triggered when the object is activated (OnEnable).
		/// </summary>

		OnActivateTrue = 8,

		/// <summary>
		/// Opposite of the 'On Activate' -- tied into the OnDisable() function.
		/// </summary>

		OnActivateFalse = 9,

		/// <summary>
		/// When double-clicked the tweens will play.
		/// </summary>

		OnDoubleClick = 10,

		/// <summary>
		/// This condition will be triggered when the object is selected (UI compatibility only).
		/// </summary>

		OnSelect = 11,

		/// <summary>
		/// This condition will be triggered when the object is selected (UI compatibility only).
		/// </summary>

		OnSelectTrue = 12,

		/// <summary>
		/// Opposite of the 'On Select' -- tied into the OnDeselect() function (UI compatibility only).
		/// </summary>

		OnSelectFalse = 13,
	}
}
