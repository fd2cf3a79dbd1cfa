/*
 * Declares integer-backed enums for play direction, trigger events, and disable and enable
 * conditions; Direction and DisableCondition both map reverse, neutral and forward to -1, 0 and 1.
 */
namespace AnimationOrTween
{
	public enum Direction : int	{ Reverse = -1, Toggle = 0, Forward = 1, }
    public enum Trigger : int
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
    public enum DisableCondition : int { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
    public enum EnableCondition : int { DoNothing = 0, EnableThenPlay = 1, }
}
