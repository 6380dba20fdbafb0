// Stand-in for the phone that runs the game: starts the console host on the engine stand-in.
public static class Program
{
    public static int Main(string[] args)
    {
        return UnityEngine.Internal.ConsoleHost.Run(args, typeof(GameManager).Assembly);
    }
}
