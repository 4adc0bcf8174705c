// The host's part: starts the level (in Unity the engine starts the scene's scripts).
public static class Program
{
    public static void Main() => Level.Play();
}
