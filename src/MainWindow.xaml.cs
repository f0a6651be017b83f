/*
 * Builds the launcher window and its startup state, and wraps a native Steam Workshop updater
 * library. The constructor shows a splash screen and records the root folder. It then turns the
 * process command line into the argument string for the game and creates the main page in the
 * frame. Last, it fetches the changelog text, which closes the splash. mainPage must exist before
 * GetChangelog writes into it, and splash must exist before GetChangelog closes it.
 * ROTTSteamUGCUpdater picks the 32- or 64-bit native export from the process pointer size and
 * turns any exception into a fallback result.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ROTTLauncher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Relative path from the working directory to the install root, set once in the
        /// constructor from GetRootFolder; it is an empty string when the executable's folder is
        /// not recognised.
        /// </summary>
        public static string folderRoot;
        MainPage mainPage;

        public string[] arguments;
        /// <summary>
        /// Static so other pages can read it; stays empty until the constructor runs.
        /// </summary>
        public static string commandLineArgumentsForGame = "";

        private Splash splash;

        /// <summary>
        /// Set when any command-line argument contains "-32Bit" in any letter case, as long as that
        /// argument does not also contain "-Steam".
        /// </summary>
        public bool bForce32bit = false;

        /// <summary>
        /// Depends on the bitness of the operating system, not of this process, so a 32-bit
        /// launcher on 64-bit Windows still gets "Win64".
        /// </summary>
        public static string GetOSDir()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                return "Win64";
            }
            else
            {
                return "Win32";
            }
        }

        /// <summary>
        /// Same as GetOSDir, except that "Win32" is returned whenever the -32Bit switch was given.
        /// </summary>
        public string ExGetOSDir()
        {
            if(bForce32bit)
            {
                return "Win32";
            }

            return GetOSDir();
        }

        /// <summary>
        /// Order matters here: the splash must be created before GetChangelog, which closes it, and
        /// mainPage must be created before GetChangelog writes the news text.
        /// </summary>
        public MainWindow()
        {

            //Launch splash screen.
            splash = new Splash();
            splash.Show();
            splash.Update();

            // Must run before anything reads the static folderRoot.
            folderRoot = GetRootFolder();

            //figure out how we were launched
            arguments = Environment.GetCommandLineArgs();
            string stargs = "";

            //in case we were launched from Steam, add arguments to ROTT
            for (int i = 0; i < arguments.Length; i++)
            {
                // This is a case-insensitive substring test, so "-SteamConnectUID=..." also
                // matches and is kept in full. Argument 0, the executable path, is tested too.
                if (arguments[i].IndexOf("-Steam", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    stargs += arguments[i] + " ";

                    if (arguments[i].IndexOf("-SteamConnectUID", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        // Replace is case-sensitive, so the prefix is removed only when it is
                        // spelled exactly like this. Example: for arguments "-SteamA" and then
                        // "-SteamConnectUID=123", stargs ends as "Steam.123 -SteamA
                        // -SteamConnectUID=123 ".
                        String steamUID = arguments[i].Replace("-SteamConnectUID=", "");
                        stargs = "Steam." + steamUID + " " + stargs;
                    }
                }
                else
                if (arguments[i].IndexOf("-32Bit", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    // Because of the else, an argument that matched "-Steam" above never sets this
                    // flag.
                    bForce32bit = true;
                }
            }

            //Append Steam command line arguments, if launched from Steam.
            commandLineArgumentsForGame = stargs.Length > 0 ? stargs : string.Join(" ", Environment.GetCommandLineArgs().Skip(1));

            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            mainPage = new MainPage();
            // The frame shows mainPage, and GetChangelog and Window_MouseDown use this same
            // instance.
            _mainFrame.Navigate(mainPage);

            // Runs synchronously on the UI thread, so the window is not shown until the request
            // finishes or times out.
            GetChangelog();

        }

        #region Debug output
        /// <summary>
        /// Runs only when some argument is exactly "debugmode". The file goes in the current
        /// working directory, and WriteAllLines replaces it, so a second call in the same minute
        /// overwrites the first.
        /// </summary>
        public void DebugOutput(string value)
        {
            if (arguments.Contains("debugmode"))
            {
                string[] str = { value };
                System.DateTime now = System.DateTime.Now;
                // The format has the month abbreviation, day name, day, hour, minute and year, so
                // the file name changes once a minute.
                string format = "MMM ddd d HH mm yyyy";
                string curDate = now.ToString(format);
                System.IO.File.WriteAllLines("Debug " + curDate + ".txt", str);
            }
        }

        /// <summary>
        /// Unlike the single-string overload, this one checks only the first argument after the
        /// executable path.
        /// </summary>
        public void DebugOutput(string[] value)
        {
            if ((arguments.Length > 1) && (arguments[1] == "debugmode"))
            {
                System.DateTime now = System.DateTime.Now;
                string format = "MMM ddd d HH mm yyyy";
                string curDate = now.ToString(format);
                System.IO.File.WriteAllLines("Debug " + curDate + ".txt", value);
            }
        }
        #endregion

        #region Retrieve changelog

        /// <summary>
        /// Uses the name of the folder that holds the executing assembly. "Binaries" gives the
        /// parent folder, "Debug" or "Release" gives four levels up, and any other name gives an
        /// empty string. The comparisons are case-sensitive.
        /// </summary>
        private string GetRootFolder()
        {
            string fileName = Assembly.GetExecutingAssembly().Location;
            string parentFolderName = Path.GetFileName(Path.GetDirectoryName(fileName));
            string rootFolderRelativePath = "";

            if (parentFolderName == "Binaries")
            {
                // Installed as part of the mod
                Console.WriteLine("Binaries");
                rootFolderRelativePath = "..";
            }
            if ((parentFolderName == "Debug")
                || (parentFolderName == "Release"))
            {
                // installed as part of Visual Studio
                Console.WriteLine("Debug");
                rootFolderRelativePath = @"..\..\..\..\";
            }

            return rootFolderRelativePath;
        }

        /* Retrieve latest changelog from webpage */
        private void GetChangelog()
        {
            try
            {
                string page = "https://changelog.example/ROTTVERSION/changelog.txt";
                Uri url = new Uri(page);

                WebRequest myReq = WebRequest.Create(url);
                // The timeout is in milliseconds, so the constructor can block for up to 10
                // seconds here.
                myReq.Timeout = 10000;

                using (WebResponse myResp = myReq.GetResponse())
                using (Stream respStream = myResp.GetResponseStream())
                using (StreamReader sr = new StreamReader(respStream))
                {
                    string changelog;

                    changelog = sr.ReadToEnd();

                    // The whole response body is shown as-is, with no size limit or parsing.
                    mainPage.NewsTextBlock.Text = changelog;
                }
            }
            catch
            {
                // Any failure reaches this line, including a timeout, a non-success response or a
                // read error.
                mainPage.NewsTextBlock.Text = "Currently unable to get latest changelog.";
            }

            // This runs after both the success and the failure path, so the splash always closes
            // once the changelog attempt ends.
            splash.Close();
        }

        #endregion

        #region Window dragging, as well as closing Alert dialogues via click
        /* Drag the Window while the left mouse button is held down over the launcher, unless we're in the settings page dialogue, then dismiss dialogue */
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // While the settings alert flag is set, a click anywhere on the window only clears the
            // flag and never starts a drag.
            if (mainPage.bInSettingsAlert == true)
            {
                mainPage.bInSettingsAlert = false;
            }
            else
            {
                // DragMove needs the left button to be down, which is why other buttons are
                // filtered out here.
                if (e.ChangedButton == MouseButton.Left)
                    this.DragMove();
            }
        }
        #endregion
    }

    /// <summary>
    /// Static wrappers over the native updater library. Each wrapper calls the 64-bit or 32-bit
    /// import, and a missing DLL or entry point becomes a default result instead of an exception.
    /// </summary>
    class ROTTSteamUGCUpdater
    {
        /// <summary>
        /// The native side fills this as an integer through an out parameter, so the order here
        /// must match it: OK is 0 and the failures follow as 1 through 10.
        /// </summary>
        public enum UpdatingStatus
        {
            OK = 0,

            FailedToInitilizeSteamAPI,
            FailedToRetrieveSubcribedItemsList,
            FailedToDownloadSubcribedItem,
            FailedToOpenTemporaryFileForWritting,
            FailedToMakePathForROTTUserDataDirectory,
            FailedToOpenArchiveWithSubcribedItem,
            FailedToRetrieveStatisticsForZipEntry,
            FailedToMakePathForSubDirectoryWhileExtracting,
            FailedToOpenSourceFileForReadingWhileExtracting,
            FailedToOpenTargetFileForWrittingWhileExtracting
        };

        /// <summary>
        /// Any integer outside the defined members reaches the default branch.
        /// </summary>
        public static String UpdatingStatusToHumanReadableString(UpdatingStatus updatingStatus)
        {
            switch (updatingStatus)
            {
                case UpdatingStatus.OK:
                    return "OK";
                case UpdatingStatus.FailedToInitilizeSteamAPI:
                    return "Failed to initilize Steam API. Check if your Steam client is running";
                case UpdatingStatus.FailedToRetrieveSubcribedItemsList:
                    return "Failed to retrieve subcribed items list";
                case UpdatingStatus.FailedToDownloadSubcribedItem:
                    return "Failed to download subcribed item";
                case UpdatingStatus.FailedToOpenTemporaryFileForWritting:
                    return "Failed to open temporary file for writting";
                case UpdatingStatus.FailedToMakePathForROTTUserDataDirectory:
                    return "Failed to make path for ROTT user data directory";
                case UpdatingStatus.FailedToOpenArchiveWithSubcribedItem:
                    return "Failed to open archive with subcribed item";
                case UpdatingStatus.FailedToRetrieveStatisticsForZipEntry:
                    return "Failed to retrieve statistics for Zip entry";
                case UpdatingStatus.FailedToMakePathForSubDirectoryWhileExtracting:
                    return "Failed to make path for target's sub-directory while extracting";
                case UpdatingStatus.FailedToOpenSourceFileForReadingWhileExtracting:
                    return "Failed to open source Zip entry for reading while extracting";
                case UpdatingStatus.FailedToOpenTargetFileForWrittingWhileExtracting:
                    return "Failed to open target file for writting while extracting";
                default:
                    return "Unknown status code";
            }
        }

        /// <summary>
        /// Each native function is declared twice, with the same entry point in two different DLLs.
        /// Only the one that matches the process bitness is ever called, so the other DLL is never
        /// loaded.
        /// </summary>
        [DllImport("ROTTWorkshopUpdater32.dll", EntryPoint = "ROTTSteamUGCUpdater_IsApplicationSubscribedOnSteam", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool IsApplicationSubscribedOnSteam_32();

        [DllImport("ROTTWorkshopUpdater64.dll", EntryPoint = "ROTTSteamUGCUpdater_IsApplicationSubscribedOnSteam", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool IsApplicationSubscribedOnSteam_64();

        /// <summary>
        /// Returns false on any exception, so a missing DLL cannot be told apart from a real "not
        /// subscribed" answer.
        /// </summary>
        public static bool IsApplicationSubscribedOnSteam()
        {
            try
            {
                // IntPtr.Size is 8 only in a 64-bit process. This choice ignores bForce32bit and
                // GetOSDir.
                if (IntPtr.Size == 8)
                {
                    return IsApplicationSubscribedOnSteam_64();
                }
                else
                {
                    return IsApplicationSubscribedOnSteam_32();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("ROTTWorkshopUpdater32.dll", EntryPoint = "ROTTSteamUGCUpdater_UpdateSubscribedMaps", CallingConvention = CallingConvention.Cdecl)]
        private static extern void UpdateSubscribedMaps_32();

        [DllImport("ROTTWorkshopUpdater64.dll", EntryPoint = "ROTTSteamUGCUpdater_UpdateSubscribedMaps", CallingConvention = CallingConvention.Cdecl)]
        private static extern void UpdateSubscribedMaps_64();

        /// <summary>
        /// Errors are dropped here. Progress and failures are read afterwards through
        /// QueryUpdatingStatus.
        /// </summary>
        public static void UpdateSubscribedMaps()
        {
            try
            {
                if (IntPtr.Size == 8)
                {
                    UpdateSubscribedMaps_64();
                }
                else
                {
                    UpdateSubscribedMaps_32();
                }
            }
            catch (Exception)
            {
            }
        }

        [DllImport("ROTTWorkshopUpdater32.dll", EntryPoint = "ROTTSteamUGCUpdater_QueryUpdatingStatus", CallingConvention = CallingConvention.Cdecl)]
        private static extern void QueryUpdatingStatus_32(out double updatingProgress, out bool updateDoneAndReady, out UpdatingStatus updatingStatus, out bool isUpdatingStatusCriticalError);

        [DllImport("ROTTWorkshopUpdater64.dll", EntryPoint = "ROTTSteamUGCUpdater_QueryUpdatingStatus", CallingConvention = CallingConvention.Cdecl)]
        private static extern void QueryUpdatingStatus_64(out double updatingProgress, out bool updateDoneAndReady, out UpdatingStatus updatingStatus, out bool isUpdatingStatusCriticalError);

        /// <summary>
        /// If the native call throws, this reports a finished, successful update at 100. A caller
        /// polling until updateDoneAndReady is true therefore stops instead of waiting forever.
        /// </summary>
        public static void QueryUpdatingStatus(out double updatingProgress, out bool updateDoneAndReady, out UpdatingStatus updatingStatus, out bool isUpdatingStatusCriticalError)
        {
            try
            {
                if (IntPtr.Size == 8)
                {
                    QueryUpdatingStatus_64(out updatingProgress, out updateDoneAndReady, out updatingStatus, out isUpdatingStatusCriticalError);
                }
                else
                {
                    QueryUpdatingStatus_32(out updatingProgress, out updateDoneAndReady, out updatingStatus, out isUpdatingStatusCriticalError);
                }
            }
            catch (Exception)
            {
                updatingProgress = 100;
                updateDoneAndReady = true;
                updatingStatus = UpdatingStatus.OK;
                isUpdatingStatusCriticalError = false;
            }
        }

        [DllImport("ROTTWorkshopUpdater32.dll", EntryPoint = "ROTTSteamUGCUpdater_QueryProcessedFileDetails", CallingConvention = CallingConvention.Cdecl)]
        private static extern void QueryProcessedFileDetails_32(System.Text.StringBuilder titleBuffer, int titleBufferLength, System.Text.StringBuilder fileNameBuffer, int fileNameBufferLength, out int fileIndexInQueue, out int filesCountInQueue);

        [DllImport("ROTTWorkshopUpdater64.dll", EntryPoint = "ROTTSteamUGCUpdater_QueryProcessedFileDetails", CallingConvention = CallingConvention.Cdecl)]
        private static extern void QueryProcessedFileDetails_64(System.Text.StringBuilder titleBuffer, int titleBufferLength, System.Text.StringBuilder fileNameBuffer, int fileNameBufferLength, out int fileIndexInQueue, out int filesCountInQueue);

        /// <summary>
        /// The native code writes into the two StringBuilders, so each builder's capacity should be
        /// at least the length passed with it. If the call throws, the buffers are left untouched
        /// and the index and count are both 0.
        /// </summary>
        public static void QueryProcessedFileDetails(System.Text.StringBuilder titleBuffer, int titleBufferLength, System.Text.StringBuilder fileNameBuffer, int fileNameBufferLength, out int fileIndexInQueue, out int filesCountInQueue)
        {
            try
            {
                if (IntPtr.Size == 8)
                {
                    QueryProcessedFileDetails_64(titleBuffer, titleBufferLength, fileNameBuffer, fileNameBufferLength, out fileIndexInQueue, out filesCountInQueue);
                }
                else
                {
                    QueryProcessedFileDetails_32(titleBuffer, titleBufferLength, fileNameBuffer, fileNameBufferLength, out fileIndexInQueue, out filesCountInQueue);
                }
            }
            catch (Exception)
            {
                fileIndexInQueue = 0;
                filesCountInQueue = 0;
            }
        }

        [DllImport("ROTTWorkshopUpdater32.dll", EntryPoint = "ROTTSteamUGCUpdater_Cleanup", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Cleanup_32();

        [DllImport("ROTTWorkshopUpdater64.dll", EntryPoint = "ROTTSteamUGCUpdater_Cleanup", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Cleanup_64();

        /// <summary>
        /// Failures are ignored, so this can be called even when the native library never loaded.
        /// </summary>
        public static void Cleanup()
        {
            try
            {
                if (IntPtr.Size == 8)
                {
                    Cleanup_64();
                }
                else
                {
                    Cleanup_32();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
