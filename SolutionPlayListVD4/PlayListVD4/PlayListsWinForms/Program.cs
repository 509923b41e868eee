/*
 * Starts the Windows Forms application on an STA thread with frmMain as its main window and runs
 * the message loop until that window closes.
 */
using System;
using System.Windows.Forms;

namespace PlayListsWinForms
{
    static class Program
    {
        /// <summary>
        /// Start programu: okno główne frmMain
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
