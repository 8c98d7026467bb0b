/// <summary>
/// One source image packed into a SpAtlas.
/// </summary>
public class SpSource
{
}
