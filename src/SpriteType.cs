/// <summary>
/// Sorting layers handed to GraphicsDatabase.GetGraphics; entities pass 1.
/// </summary>
public static class SpriteType
{
	public const int BackgroundObject = 0;
	public const int Decoration = 1;
}
