/// <summary>
/// The game's global state: which of the cars won by videos the player has.
/// </summary>
public static class Globals
{
    public static bool hasCar2 = false;
    public static bool hasCar3 = false;
    public static bool hasCar4 = false;
}
