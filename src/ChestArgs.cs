/// <summary>
/// Result of a chest draw: whether a prop came out, which one (ResName) and how many.
/// </summary>
public class ChestArgs
{
    public bool Success;
    public string PropResName = string.Empty;
    public int Count;
}
