/*
 * Parses the command line, keeps the client to a single running copy, sets the UI language and
 * then runs the WPF application. Some arguments do one job and exit with a code at once; others
 * only set flags that change how startup goes on. Unless multi-run is asked for, a
 * LifecycleMonitor decides whether another copy is already running: if so, this process signals it
 * and exits, otherwise it listens for those signals. The signal handlers act on the main window
 * through the App's SynCtx.
 */
using NLog.Extensions.Logging;
using Microsoft.Extensions.Logging;
using NetLimiter;
using NLClientApp.Core;
using NLClientApp.Core.MarkupExtensions;
using NLClientApp.Core.Settings;
using NLClientApp.Core.ViewModels;
using NLClientApp.MainWindow;
using Veltabex;
using Veltabex.Wpf;
using CoreLib.Process;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;

namespace NLClientApp
{
    static class EntryPoint
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Runs before Main, so NetLimiter logging goes through NLog before any argument is
        /// handled; any failure here is swallowed so logging problems cannot stop startup.
        /// </summary>
        static EntryPoint()
        {
            try
            {
                NetLimiter.Logging.LoggerFactory = new NLogLoggerFactory();
                Logger.Info("System: version={0}, x64={1}", Environment.OSVersion.VersionString, Environment.Is64BitOperatingSystem);
                Logger.Info("NetLimiter version: {0}", AppData.NLVersion);
                Logger.Info("Is admin: " + ProcessHelper.IsAdmin());
            }
            catch
            {
            }
        }

        public static LifecycleMonitor LifecycleMon { get; private set; }

        [STAThread]
        [HandleProcessCorruptedStateExceptions]
        public static int Main(string[] args)
        {
            try
            {
                Logger.Info($"Parsing command line");

                int ix = 0;
                bool multiRun = false;
                bool minimized = false;
                bool localCnn = false;

                // The passed args are replaced by Environment.GetCommandLineArgs(), whose first
                // item is the executable path; that item matches no option and is skipped by the
                // loop.
                args = Environment.GetCommandLineArgs();
                string cmd = GetNextArg(args, ref ix);
                // Options are handled left to right. Those that return end parsing at once, so
                // flags after them are ignored; for example "/multirun /install" installs and
                // exits without starting the UI.
                while (cmd != null)
                {
                    // Starting the service is checked first and exits without touching settings or
                    // the UI.
                    if(cmd == RunAsHelper.StartNetLimiterServiceArgs)
                    {
                        NLInterop.NLSetup.StartNLSvc();
                        return 0;
                    }
                    else if (cmd == "/runonstartup")
                    {
                        Logger.Info("cmd: runonstartup");

                        // The value is the next argument; with none given, the process exits
                        // leaving the setting unchanged.
                        cmd = GetNextArg(args, ref ix);
                        if (cmd != null)
                        {
                            int val;
                            if (cmd == "true")
                            {
                                Logger.Info("cmd: runonstartup=true");
                                val = 1;
                            }
                            else if(cmd == "false")
                            {
                                Logger.Info("cmd: runonstartup=false");
                                val = 0;
                            }
                            else if (!int.TryParse(cmd, out val))
                            {
                                Logger.Info("cmd: runonstartup={0}", val);
                                return 0;
                            }

                            // Any positive value turns run-on-startup on, so "true" maps to 1 and
                            // "false" to 0 before this test.
                            GeneralSettings.Default.RunOnStartup = val > 0;
                        }
                        
                        return 0;
                    }
                    else if (cmd == "/install")
                    {
                        try
                        {
                            Install();
                            return 0;
                        }
                        catch
                        {
                            return 1;
                        }
                    }
                    else if (cmd == "/uninstall")
                    {
                        try
                        {
                            UnInstall();
                            return 0;
                        }
                        catch
                        {
                            return 1;
                        }
                    }
                    else if (cmd == "/langdbg")
                    {
                        Logger.Info("cmd: /langdbg");
                        LangExtension.DebugMode = true;
                    }
                    else if (cmd == "/multirun")
                    {
                        Logger.Info("cmd: /multirun");
                        multiRun = true;
                    }
                    else if (cmd == "/minimized")
                    {
                        Logger.Info("cmd: /minimized");
                        minimized = true;
                    }
                    else if (cmd == "/localcnn")
                    {
                        Logger.Info("cmd: /localcnn");
                        localCnn = true;
                    }

                    cmd = GetNextArg(args, ref ix);
                }

                try
                {
                    // With /multirun this block is skipped, LifecycleMon stays null, and any
                    // number of copies can start.
                    if (!multiRun)
                    {
                        LifecycleMon = new LifecycleMonitor("NLClientMultirun");
                        // Another copy already holds the "NLClientMultirun" monitor; this process
                        // only passes its requests on and exits with code 0.
                        if (LifecycleMon.IsAlreadyRunning)
                        {
                            Logger.Info("exit: is already running");

                            // A normal start asks the running copy to show itself; a minimized
                            // start does not bring it forward.
                            if (!minimized)
                            {
                                Logger.Debug("Sending life cycle signal");
                                LifecycleMon.Signal();
                            }

                            if (localCnn)
                            {
                                Logger.Debug("Sending connect locally signal");
                                LifecycleMon.SignalConnectLocally();
                            }

                            return 0;
                        }
                        else
                        {
                            // The handlers are attached before MonitorAsync starts, so no signal
                            // from a later copy is missed.
                            LifecycleMon.Signaled += LifecycleMon_Signaled;
                            LifecycleMon.ConnectLocallySignal += LifecycleMon_ConnectLocallySignal;
                            LifecycleMon.MonitorAsync();
                        }
                    }
                }
                catch
                {
                }

                // The UI culture must be set before App.Main so the windows load in the chosen
                // language.
                InitLangs();
                App.Main();
                
                // Reached only after App.Main returns, when the application has shut down; the
                // null check covers /multirun or a failed monitor setup.
                LifecycleMon?.Dispose();
                return 0;
            }
            catch (Exception ex)
            {
                // The error is logged before any attempt to show it, so it is kept even if showing
                // it fails.
                Logger.Fatal(ex);

                // The exception window can fail if the main window isn't loaded
                // If that's the case, just rethrow it
                try
                {
                    MainWindow.MainWindow.Current.OpenExceptionWindow(ex);
                }
                catch
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Raised when a later copy was started with /localcnn; it acts only once the App and its
        /// SynCtx exist.
        /// </summary>
        private static void LifecycleMon_ConnectLocallySignal(object sender, EventArgs e)
        {
            Logger.Debug("Connect locally signal");

            App app;
            if ((app = Application.Current as App) != null && app.SynCtx != null)
            {
                // The work goes through the App's SynCtx so the view model and window are touched
                // from the UI context rather than the monitor's thread.
                app.SynCtx.Send(s =>
                {
                    // Nothing happens until the main window is loaded and MainVM.Current is set.
                    if (app.MainWindow is MainWindow.MainWindow && MainVM.Current != null)
                    {
                        MainVM.Current.ConnectLocally(1, false);
                    }
                }, null);
            }
        }

        /// <summary>
        /// Raised when a later copy starts without /minimized; it brings the running main window up
        /// from the tray.
        /// </summary>
        private static void LifecycleMon_Signaled(object sender, EventArgs e)
        {
            App app;
            if ((app = Application.Current as App) != null && app.SynCtx != null)
            {
                app.SynCtx.Send(s =>
                {
                    MainWindow.MainWindow win;
                    if ((win = app.MainWindow as MainWindow.MainWindow) != null)
                    {
                        win.TrayShow();
                    }
                }, null);
            }
        }

        /// <summary>
        /// Returns the argument at ix trimmed and lower-cased, so "/MultiRun " matches "/multirun",
        /// and advances ix. It returns null past the end or for a null array, which ends the
        /// parsing loop.
        /// </summary>
        public static string GetNextArg(string[] args, ref int ix)
        {
            if (args == null || ix >= args.Length)
            {
                return null;
            }

            return args[ix++]?.Trim().ToLower();
        }

        public static void Install()
        {
        }

        static void UnInstall()
        {
        }

        /// <summary>
        /// Reads LangId from the general settings; an empty id or an unknown culture name leaves
        /// the system UI culture in place.
        /// </summary>
        static void InitLangs()
        {
            CultureInfo cultInf = null;
            var langId = GeneralSettings.Default.LangId;
            if (!string.IsNullOrEmpty(langId))
            {
                Logger.Info("Setting language to {0}", langId);

                try
                {
                    cultInf = CultureInfo.GetCultureInfo(langId);
                }
                catch (CultureNotFoundException)
                {
                }
                if (cultInf != null)
                {
                    // Both are set: the default covers threads created later, and the current
                    // thread is the one that runs the UI.
                    CultureInfo.DefaultThreadCurrentUICulture = cultInf;
                    Thread.CurrentThread.CurrentUICulture = cultInf;
                }
                else
                {
                    Logger.Info("Failed to set lang: culture info not found");
                }
            }
            else
            {
                Logger.Info("Language id is null");
            }
        }
    }
}
