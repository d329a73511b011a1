/*
 * Starts the app on an STA thread, which the clipboard needs, and shares one StateModel and one
 * MainForm through static properties.
 */
using System;
using System.Windows.Forms;
using PasswordChameleon.Model;

namespace PasswordChameleon
{
    static class Program
    {
        public static MainForm MainForm { get; private set; }
        public static StateModel StateModel { get; private set; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This must come before MainForm, whose constructor subscribes to StateModel.
            StateModel = new StateModel();
            MainForm = new MainForm();
            Application.Run(MainForm);
        }
    }
}
