/*
 * Starts the client: registers the message types, sets up rendering, calls
 * ServerRootConfig.Instance, then runs MainForm with the command-line arguments; any exception
 * that escapes is shown in a message box.
 */
using System;
using System.Windows.Forms;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ClientGUI
{
    public static class Program
    {
        /// The main entry point for the application.
        [STAThread]
        public static void Main(String[] args)
        {
            try
            {
                BinaryMessageFactory.RegisterAll();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                ServerRootConfig.Instance();
                Application.Run(new MainForm(args));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }
}
