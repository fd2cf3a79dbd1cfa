using UnityEngine;

/// <summary>
/// Button that highlights on hover and press while its collider is enabled,
/// and tweens to the disabled color when its collider is disabled.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		// A disabled button snaps to disabledColor at once instead of tweening.
		if (isEnabled) base.OnEnable();
		else UpdateColor(false, true);
	}

	public override void OnHover (bool isOver) { if (isEnabled) base.OnHover(isOver); }
	public override void OnPress (bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

	/// <summary>
	/// Whether the button is currently enabled.
	/// </summary>
	
	public bool isEnabled
	{
		// The enabled state is the collider's state. Without a collider the button counts as
		// disabled, and the setter does nothing.
		get
		{
			Collider col = collider;
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (!col) return;

			// The color only re-tweens on a real change.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Tween the button's color to the appropriate value based on its current state.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Init runs once before defaultColor is read.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}

			Color c = shouldBeEnabled ? defaultColor : disabledColor;

			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);

			// Snap to the final color and stop the tween.
			if (immediate)
			{
				tc.color = c;
				tc.enabled = false;
			}
		}
	}
}
