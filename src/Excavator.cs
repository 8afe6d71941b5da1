/// <summary>
/// Seven values: none, four directions, and a pick and a release.
/// </summary>
public enum Excavator
{
    None,
    Left,
    Right,
    Up,
    Down,
    Pick,
    Release
}
