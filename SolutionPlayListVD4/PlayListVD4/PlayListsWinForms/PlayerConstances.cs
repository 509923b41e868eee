/*
 * Holds the Windows multimedia message number that MCI posts as a completion notification.
 */
namespace PlayListsWinForms
{
    internal static class PlayerConstances
    {
        public const int MM_MCINOTIFY = 0x3B9;   
    }
}
