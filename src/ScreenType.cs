/*
 * The screen shapes ResolutionDetector tells apart: Tall for long phone screens, Wide for
 * tablet-like ones, Normal in between.
 */
public enum ScreenType
{
	Tall,
	Wide,
	Normal
}
