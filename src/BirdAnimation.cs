/// <summary>
/// Movement patterns a bird can play; idle is the zero default.
/// </summary>
public enum BirdAnimation
{
    idle,
    round,
    up_down,
    up_down_top,
    triangle
}
