/// <summary>
/// Three values for a cinematic: none, the start or the finish.
/// </summary>
public enum CinematicType
{
    None,
    Start,
    Finish
}
