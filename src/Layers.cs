/// <summary>
/// Layer bit masks: bit n is set for layer n, so each works as a raycast mask.
/// </summary>
public class Layers
{
	public const int defaultLayer = 1 << 0;
	public const int transparentFX = 1 << 1;
	public const int ignoreRaycast = 1 << 2;
	public const int water = 1 << 4;
    public const int ui = 1 << 5;
    public const int grabable = 1 << 8; // 256
}
