/// <summary>
/// Holds the chosen level in a static field, set before the scene is activated.
/// </summary>
public class Level
{
    public static int levelNumber;
}
