/*
 * Starts the application: it opens log.txt, creates the shared LogSystem, attaches Log to its
 * OnLog event and then runs MainForm. If the log file cannot be created, an error is shown and
 * Main returns before any form exists, so MainForm can rely on LogSystem being set. The
 * ApplicationExit handler closes the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using cope.Helper;
using cope;

namespace GenApp
{
    static class Program
    {
        /// <summary>
        /// Set by SetupLog; stays null when setup failed.
        /// </summary>
        private static TextWriter s_logFile = null;

        public static LogSystem LogSystem;

        [STAThread]
        static void Main()
        {
            // setup event
            Application.ApplicationExit += new EventHandler(OnApplicationExit); // close log attempt

            // setup logging system
            if (SetupLog())
            {
                LogSystem = new LogSystem();
                LogSystem.OnLog += Log;

                LogSystem.Send("Log system setup completed");
            }
            else
            {
                return;
            }

            LogSystem.Send("Starting program...");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void OnApplicationExit(object sender, EventArgs e)
        {
            if (s_logFile != null)
            {
                s_logFile.Close();
            }
        }

        private static bool SetupLog()
        {
            try
            {
                // Created relative to the current working directory, replacing any earlier log.
                s_logFile = File.CreateText("log.txt");
            }
            catch (System.Exception e)
            {
                if (s_logFile != null)
                    s_logFile.Close();

                UIHelper.ShowError("Failed to setup logging system! Error: " + e.Message);
                return false;
            }

            return true;
        }

        private static void Log(string s)
        {
            if (s_logFile != null)
            {
                s_logFile.WriteLine(s);
                // Flushed after every line so the file holds all lines written so far, even if
                // ApplicationExit never runs.
                s_logFile.Flush();
            }
        }
    }
}
