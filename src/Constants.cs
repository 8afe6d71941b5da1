/// <summary>
/// Shared string tags, the stage and money keys, and a dirt limit of three.
/// </summary>
public struct Constants
{
    public const string ExcavatorTag = "Excavator";
    public const string PlayerTag = "Player";
    public const string StageKey = "stage";
    public const string MoneyKey = "money";
    public const int MaxDirtCount = 3;
}
