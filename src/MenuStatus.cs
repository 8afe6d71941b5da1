/// <summary>
/// Three menu states: Main, Car and Level.
/// </summary>
public enum MenuStatus
{
    Main,
    Car,
    Level
}
