/// <summary>
/// Declares a corner alignment enum and an ad-show option enum.
/// </summary>
public enum Alignment
{
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot
}
public enum AdShowOption
{
	VRTouch,
	NormalTouch,
	SkipWave,
	Continue,
	MainMenu
}
