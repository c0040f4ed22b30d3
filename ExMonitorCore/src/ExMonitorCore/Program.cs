/*
 * Entry point that hands control at once to a new ThreadManager's Main.
 */
namespace ExMonitorCore
{
    internal static class Program
    {
        private static void Main()
        {
            new ThreadManager().Main();
        }
    }
}
