/*
 * Defines string constants naming the playing, paused and stopped player states.
 */
namespace PlayListsWinForms
{
    public static class PlayerStatuses
    {
        public const string playing = "playing";
        public const string paused = "paused";
        public const string stopped = "stopped";
    }
}
