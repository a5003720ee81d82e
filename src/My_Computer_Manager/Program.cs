/*
 * Program entry point. It first sends every application setting through CustomSettingsProvider.
 * With a command-line argument it translates the UI and removes that shortcut without opening the
 * main window. Otherwise it sets up crash reporting and runs FormMain.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using CrashReporterDotNET;
using My_Computer_Manager.Properties;
using NLocalizer;

namespace My_Computer_Manager
{
    static class Program
    {
        public static ReportCrash ReportCrashObject;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This must run before anything reads Settings.Default, so that every property is
            // loaded through the custom provider.
            CustomSettingsProvider provider = new CustomSettingsProvider();
            Settings.Default.Providers.Add(provider);
            foreach (SettingsProperty property in Settings.Default.Properties)
                property.Provider = provider;

            // In this branch no crash handlers are registered and ReportCrashObject stays null.
            if (args.Length != 0)
            {
                Translator.Translation.CurrentLanguage = Settings.Default.Language;
                Translator.Translate();
                Shortcut.RemoveShortcut(args[0]);
            }
            else
            {
                // Both hooks use ReportCrashObject, which is assigned just below.
                Application.ThreadException += ApplicationThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

                ReportCrashObject = new ReportCrash
                {
                    AnalyzeWithDoctorDump = true,
                    ToEmail = "bug-reports@mail.example",
                    DoctorDumpSettings =
                            new DoctorDumpSettings
                            {
                                ApplicationID = new Guid("00000000-0000-0000-0000-000000000000"),
                                OpenReportInBrowser = true
                            }
                };

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
        }

        static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            ReportCrashObject.Send((Exception)unhandledExceptionEventArgs.ExceptionObject); 
            // Exit code 0 is reported even after a crash.
            Environment.Exit(0);
        }

        /// <summary>
        /// After UI-thread exceptions the report is sent and the application keeps running.
        /// </summary>
        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ReportCrashObject.Send(e.Exception);
        }
    }
}
