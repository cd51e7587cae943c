static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main ( string[] args )
    {
        MainGame game = new MainGame();
        // The finally block disposes the game even when Run throws.
        try
        {
            game.Run();
        }
        finally
        {
            game.Dispose();
        }
    }

}
