/*
 * Starts the desktop app: it installs exception handlers, loads chat settings, then either
 * launches an external updater or runs MainForm. The update path reads a version from the update
 * file's name and requires it to be newer than the entry assembly. It skips versions whose patch
 * folder already holds Main.exe, and otherwise starts cmd to build that folder and run the update
 * file. Main then returns without showing a window.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using GTFramework;
using System.Threading;
using System.Configuration;
using NLog;
using System.Reflection;

namespace LanteRex
{
    static class Program
    {
        static readonly Logger _logger = LogManager.GetLogger("LanteRex.Program");

        private static bool shouldUpdate(Version version)
        {
            _logger.Debug("Checking shouldUpdate {0}, current {1}", version, 
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version);
            return version > System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
        }

        [STAThread]
        internal static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // This must come before MainForm is created. UI-thread exceptions then go to
            // Application_ThreadException, which only logs them, so the form keeps running instead
            // of the exception reaching the catch below.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            try
            {
                loadSettings();
                // True means the updater was started, so this instance ends here.
                if (update())
                {
                    return;
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception e)
            {
                _logger.FatalException("Main form crashed:", e);
                MessageBox.Show(String.Format("Ошибка сбербота: \nТекст: {0}", e.Message), "Критическая ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The as-cast yields null when ExceptionObject is not an Exception. Flush writes
            // pending log output before the process ends.
            _logger.FatalException("UnhandledException:", e.ExceptionObject as Exception);
            LogManager.Flush();
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            _logger.Warn(e.Exception);
        }


        static bool update()
        {
            try
            {
                _logger.Debug("Checking update.file.. {0}", Settings.Default.UpdateFile);
                FileInfo updateFile = new FileInfo(Settings.Default.UpdateFile);
                if (!updateFile.Exists)
                {
                    _logger.Warn("Update Cancelled, file not exists {0}", updateFile.FullName);
                    return false;
                }

                // For example, an update file named 2.1.0.5.exe yields version 2.1.0.5. A name
                // that is not a version throws FormatException, and the catch below turns that
                // into false.
                Version v = Version.Parse(Path.GetFileNameWithoutExtension(Settings.Default.UpdateFile));

                if (shouldUpdate(v))
                {
                    if (!checkUpdateAttempts(v))
                    {
                        return false;
                    }
                    _logger.Info("Updating from {0} using {1}", v, Settings.Default.UpdateFile);
                    _logger.Debug("Preparing FPatcher..");
                    // cmd creates patch_<version> under the startup folder and logs that step to
                    // %temp%. Only if that succeeds does it run the update file, passing the
                    // version, the folder name and the startup folder as arguments.
                    var arguments = string.Format("\"{0}\" /C md \"{2}\\patch_{0}\" 1> %temp%\\upd_sdgcht.log 2>&1 && \"{1}\" \"{0}\" \"patch_{0}\" \"{2}\"",
                            v,
                            updateFile.FullName,
                            Application.StartupPath);

                    _logger.Debug("arguments {0}", arguments);
                    Process p = new Process{
                       StartInfo = {
                           FileName = "cmd",
                           Arguments= arguments
                       }               
                    };
                    p.Start();

                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.ErrorException(string.Format("Updating by file {0} attempt failed: ", Settings.Default.UpdateFile), e);
            }
            return false;
        }

        /// <summary>
        /// Returns true when patch_&lt;version&gt;\Main.exe is missing. Otherwise the user may
        /// start the existing file, but the result is false either way, so no patch runs.
        /// </summary>
        static bool checkUpdateAttempts(Version version)
        {
            FileInfo mainFile = new FileInfo(Path.Combine(Application.StartupPath, "patch_" + version, "Main.exe"));
            _logger.Debug("Check existance of {0}", mainFile.FullName);
            if (!mainFile.Exists)
            {
                return true;
            }

            _logger.Warn("Prevent updating to existing version {0}", version);
            if (MessageBox.Show(String.Format("Сбербот {0} уже установлен. Запустить существующий файл {1}?",
                version, mainFile.FullName),
                "Сбербот уже был здесь когда-то",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start(mainFile.FullName);
            }
            return false;
        }

        static void loadSettings()
        {
            try
            {
                _logger.Debug("Loading settings...");
                GTFramework.Settings.Default = GT_ChatSettings.LoadChatSettings(GTFramework.Settings.Default.SettingsPath);
                _logger.Debug("Settings loaded");
            }
            catch (Exception e)
            {
                _logger.FatalException("Loading settings failed", e);
                // The cause is logged above; Main's catch shows only this message.
                throw new ConfigurationErrorsException("Настройки не могут быть прочитаны из-за ошибки загрузки. Проверьте правильность файла конфигурации.");
            }
        }

        public static void Update()
        {
            // Exits with code 0 whether or not the updater started.
            update();
            Environment.Exit(0);
        }

    }
}
