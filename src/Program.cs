/*
 * Runs the Flows window as the application's main form on a single-threaded apartment thread, and
 * shows any exception that escapes the message loop in an error dialog.
 */
using System;
using System.Windows.Forms;

namespace Flowvis
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try {
                Application.Run(new Flows());
            } catch (Exception ex) {
                // The dialog shows the full exception text, including its stack trace; after it
                // closes, Main returns and the application ends.
                MessageBox.Show("There was an error.\n\n" + ex.ToString(), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
