/// <summary>
/// How a SpAtlas pads around its packed sprites.
/// </summary>
public enum SpPadStyle
{
}
