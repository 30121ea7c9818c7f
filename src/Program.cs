using System;
using System.Windows.Forms;

namespace List_of_Stuff
{
    internal static class Program
    {
        [STAThread]
        internal static void Main()
        {
            Application.Run(new Form1());
            // Saved once the window has closed, as a Visual Basic program saves My.Settings at
            // shutdown, so the window's place bound to MainFormLocation is there on the next start.
            My.MySettings.Default.Save();
        }
    }
}
