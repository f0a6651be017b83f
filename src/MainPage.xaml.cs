/*
 * Drives the launcher's main page: at construction it shows the installed version read from
 * version.txt and compares that file with a version file downloaded over the web, enabling the
 * update button when the two differ. The update button starts an external patcher process with
 * redirected output, whose lines arrive on a background thread and are parsed into status text and
 * a block-stepped progress bar, with every UI change marshalled through the Dispatcher;
 * updateInProgress and RaknetProcess are shared with the exit handler. The play button polls
 * ROTTSteamUGCUpdater on a 100 ms timer until subscribed content is ready, then starts the game,
 * hides the window, waits for the game to exit and shuts down. The advanced options view builds a
 * GraphicsSettings object, binds text boxes to it by a naming convention, and keeps the preset
 * images and arrow buttons in step with the bound values.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Runtime.InteropServices;

using System.Text.RegularExpressions;

namespace ROTTLauncher
{
    public partial class MainPage : Page
    {
        /// <summary>
        /// Windows psapi call that trims a process's working set; it is used only on the launcher's
        /// own handle while waiting for the game to exit.
        /// </summary>
        [DllImport("psapi.dll")]
        static extern int EmptyWorkingSet(IntPtr hwProc);

        /// <summary>
        /// Assigned only in LauncherGotoAdvancedOptions, with a new instance each time the options
        /// open, so every handler that reads it depends on the options page having been opened
        /// first; until then it is null.
        /// </summary>
        private GraphicsSettings GraphicSettings;
        /// <summary>
        /// Set when the missing-config alert is shown; nothing in this file clears or reads it.
        /// </summary>
        public bool bInSettingsAlert = false;

        /// <summary>
        /// True from the start of a patcher run until its output ends or it reports completion. It
        /// blocks a second run and tells the exit handler to kill RaknetProcess, and it is written
        /// from the output handler's background thread as well as the UI thread.
        /// </summary>
        private bool updateInProgress;

        /// <summary>
        /// The patcher process, assigned in LauncherUpdateGame, so it is non-null whenever
        /// updateInProgress is true.
        /// </summary>
        Process RaknetProcess;
        

        /// <summary>
        /// Returns true, meaning an error, when the system settings ini is absent from the config
        /// folder under the user's Documents, and false when it exists. Only existence is checked,
        /// not contents.
        /// </summary>
        public bool getSettingsError()
        {
            string ROTTDocROOT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\My Games\\Rise Of The Triad\\ROTTGame\\Config\\";
            string SysFileRoot = ROTTDocROOT + "ROTTSystemSettings.ini";
            if (File.Exists(SysFileRoot))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Field initializer, so it runs during construction; the as-cast leaves it null if the
        /// application's main window is not a MainWindow, and the minimize, launch and debug-output
        /// paths all go through it.
        /// </summary>
        MainWindow windowReference = System.Windows.Application.Current.MainWindow as MainWindow;

        public MainPage()
        {
           
            // Must precede every access to named XAML elements such as AdvancedOptionsGrid below.
            InitializeComponent();

            AdvancedOptionsGrid.Visibility = Visibility.Hidden;

            // GetVersion and CheckForUpdate both read the same local version file; CheckForUpdate
            // also makes a blocking web request, so page construction waits until that request
            // answers or fails.
            GetVersion();
            CheckForUpdate();

        }

        void GetVersion()
        {
            // Cleared first so that a missing or unreadable file leaves the label empty; the catch
            // swallows every exception.
            VersionNumberText.Text = "";

            try
            {
                VersionNumberText.Text = File.ReadAllText(MainWindow.folderRoot + "\\Binaries\\Win32\\version.txt");
            }
            catch
            {
            }
        }

        void CheckForUpdate()
        {
            string newVersion;
            string currentVersion;

            try
            {
                string URL_Path = "https://downloads.example/ROTTVERSION/version.txt";
                Uri theUri = new Uri(URL_Path);
                WebRequest theWebRequest = WebRequest.Create(theUri);
                // Synchronous request on the calling UI thread; any network, HTTP or read failure
                // lands in the catch and ends the check with no message.
                using (WebResponse theWebResponse = theWebRequest.GetResponse())
                using (Stream theResponseStream = theWebResponse.GetResponseStream())
                using (StreamReader theStreamReader = new StreamReader(theResponseStream))
                {
                    newVersion = theStreamReader.ReadToEnd();
                }
            }
            catch
            {
                return;
            }

            try
            {
                string version_path = MainWindow.folderRoot + "\\Binaries\\Win32\\version.txt";
                // A missing local file also ends the check silently, leaving the update button as
                // the XAML set it.
                currentVersion = File.ReadAllText(version_path);
            }
            catch
            {
                return;
            }

            // Plain ordinal comparison of the whole file contents, so any difference, including
            // trailing whitespace or line endings, counts as a new version; the IsEnabled test
            // keeps this from being redone when the button is already active.
            if ((newVersion != currentVersion) && (UpdateButton.IsEnabled == false))
            {
                UpdateButton.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LauncherUpdateActiveBTN.png")));
                UpdateButton.IsEnabled = true;

                UserFeedbackTextbox.Text = "An update is available!";
                
            }
        }

        public static WindowState WindowState { get; set; }

        //handler for clicking on the exit button x
        private void LauncherExitClick(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();

            if (updateInProgress)
            {
                // Ends the external patcher before the application shuts down; the flag guarantees
                // RaknetProcess was assigned.
                RaknetProcess.Kill();
            }

            System.Windows.Application.Current.Shutdown();
        }

        //handler for the minimize button clicked
        private void LauncherMinimizeClick(object sender, MouseButtonEventArgs e)
        {

            PlayClickSound();

            // Minimizes the host window through windowReference, since a Page has no window state
            // of its own.
            windowReference.WindowState = WindowState.Minimized;


        }

        //goto the advanced graphics options
        private void LauncherGotoAdvancedOptions(object sender, MouseButtonEventArgs e)
        {
            // getSettingsError is true when the ini is missing, so the else branch is the failure
            // path and the options view stays hidden.
            if (!getSettingsError())
            {
                PlayClickSound();
                NewsTextBlock.Visibility = Visibility.Hidden;
                AdvancedOptionsGrid.Visibility = Visibility.Visible;

                // Order matters: the new GraphicsSettings must exist before binding, and
                // SetButtonStates reads the text the new bindings have just filled in.
                GraphicSettings = new GraphicsSettings();
                SetupBindings();
                SetButtonStates();
            }
            else
            {
                bInSettingsAlert = true;
                System.Windows.MessageBox.Show("No system ini files detected, you have to run the game first!");
            }
            
        }

        

        //toggles the button states during an update to indicate the user should wait
        private void EnableButtonsDuringUpdate(bool playIsEnabled)
        {
            // OutputHandler calls this from the process output thread, so the changes are
            // marshalled to the UI thread with a blocking Invoke; Play and Update always receive
            // the same state.
            this.Dispatcher.Invoke(new Action(() =>
            {
                PlayButton.IsEnabled = playIsEnabled;                
                UpdateButton.IsEnabled = playIsEnabled;
            }));
        }

        /// <summary>
        /// Sets each setting's arrow pair from its text box: at Low or Off, back is disabled with
        /// its pressed image; at Ludicrous or On, forward is disabled; any other text enables both.
        /// </summary>
        private void SetButtonStates()
        {
            foreach (string graphicSetting in GraphicSettings.GetGraphicsPropertiesList())
            {

                // Controls are found by name: setting X uses X_graphicSetting, X_forwardBTN and
                // X_backBTN. A setting with no such text box is skipped, but once the text box
                // exists both rectangles must exist too, or the Fill access below throws on null.
                TextBox graphicSettingTextBlock = this.FindName(graphicSetting + "_graphicSetting") as TextBox;

                if (graphicSettingTextBlock != null)
                {
                    Rectangle forwardBTN = this.FindName(graphicSetting + "_forwardBTN") as Rectangle;
                    Rectangle backBTN = this.FindName(graphicSetting + "_backBTN") as Rectangle;

                    if (graphicSettingTextBlock.Text == "Low")
                    {// if the first setting back should be disabled
                        backBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionDownBTN.png")));
                        forwardBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
                        backBTN.IsEnabled = false;
                        forwardBTN.IsEnabled = true;
                    }
                    else if (graphicSettingTextBlock.Text == "Ludicrous")
                    {//if the last setting forward should be disabled
                        forwardBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionDownBTN.png")));
                        backBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
                        forwardBTN.IsEnabled = false;
                        backBTN.IsEnabled = true;
                    }
                    else if (graphicSettingTextBlock.Text == "On")
                    {
                        forwardBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionDownBTN.png")));
                        backBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
                        forwardBTN.IsEnabled = false;
                        backBTN.IsEnabled = true;
                    }
                    else if (graphicSettingTextBlock.Text == "Off")
                    {//if the first setting back should be disabled
                        backBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionDownBTN.png")));
                        forwardBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
                        backBTN.IsEnabled = false;
                        forwardBTN.IsEnabled = true;
                    }
                    else
                    {//otherwise make sure they are enabled
                        // Covers Medium and High, and also any text not listed above.
                        forwardBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
                        backBTN.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
                        forwardBTN.IsEnabled = true;
                        backBTN.IsEnabled = true;
                    }


                }
            }
        }

        /// <summary>
        /// Binds each text box two-way to the property named "Public" plus the setting name on the
        /// current GraphicSettings, e.g. setting X binds to PublicX. The PropertyChanged trigger
        /// pushes every text change, including those the arrow handlers make, straight into
        /// GraphicSettings. Always returns true.
        /// </summary>
        private bool SetupBindings()
        {
            foreach (string graphicSetting in GraphicSettings.GetGraphicsPropertiesList())
            {
                Binding textBinding = new Binding("Public" + graphicSetting);
                textBinding.Source = GraphicSettings;
                textBinding.Mode = BindingMode.TwoWay;
                textBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                TextBox graphicSettingTextBlock = this.FindName(graphicSetting + "_graphicSetting") as TextBox;

                if (graphicSettingTextBlock != null)
                    graphicSettingTextBlock.SetBinding(TextBox.TextProperty, textBinding);
            }

            return true;
        }

        /// <summary>
        /// Forces each bound text box to reread its source after a preset rewrites GraphicSettings.
        /// GetBindingExpression returns null for an unbound box, so SetupBindings must already have
        /// run for this GraphicSettings.
        /// </summary>
        private void ManuallyUpdateBindings()
        {
            foreach (string graphicSetting in GraphicSettings.GetGraphicsPropertiesList())
            {

                TextBox graphicSettingTextBlock = this.FindName(graphicSetting + "_graphicSetting") as TextBox;

                if (graphicSettingTextBlock != null)
                {
                    BindingExpression expression = graphicSettingTextBlock.GetBindingExpression(TextBox.TextProperty);
                    expression.UpdateTarget();
                }
            }
        }

        /// <summary>
        /// The sound test compares case-sensitively with the lower-case name
        /// SelectLudicrousGraphics stores; after any arrow click the stored name is "Custom", so
        /// the ordinary click plays.
        /// </summary>
        private void LauncherAdvancedAcceptSettings(object sender, MouseButtonEventArgs e)
        {
             // This is a special case. I want the ludicrous accept setting to be different than all other cases.
             if (GraphicSettings.getGraphicSetting() == "ludicrous")
             {
                 PlayLudicrousSound();
             }
             else
             {
                 PlayClickSound();
             }

             // Only a true result returns to the news view; on false the options stay open and the
             // failure is written to the console and to the window's debug output.
             if (GraphicSettings.AcceptGraphicsChanges())
             {
                    AdvancedOptionsGrid.Visibility = Visibility.Hidden;
                    NewsTextBlock.Visibility = Visibility.Visible;
             }
             else
             {
                System.Console.WriteLine("Was unable to save graphic setting.");
                windowReference.DebugOutput("Was unable to save graphic setting.");
             }
        }

        //reset the advanced options to defaults and back to the main page
        private void LauncherAdvancedResetToDefaults(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();

            // After a successful reset all four preset buttons show their unselected images and
            // the news view returns.
            if (GraphicSettings.ResetToDefaults())
            {
                AdvancedOptionsGrid.Visibility = Visibility.Hidden;
                NewsTextBlock.Visibility = Visibility.Visible;

                low.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LowSettingUnselectedBTN.png")));
                medium.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/MediumSettingUnselectedBTN.png")));
                high.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/HighSettingUnselectedBTN.png")));
                ludicrous.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LudicrousSettingUnselectedBTN.png")));          

            }
            else
            {
                System.Console.WriteLine("Was unable to reset graphic setting.");
                windowReference.DebugOutput("Was unable to save graphic setting.");
            }


        }
        /// <summary>
        /// Leaves without accepting: edits remain only in the current GraphicSettings, which is
        /// replaced the next time the options open.
        /// </summary>
        private void BackToMain(object sender, MouseButtonEventArgs e)
        {
                PlayClickSound();
                NewsTextBlock.Visibility = Visibility.Visible;

                AdvancedOptionsGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Locks the page, then uses a 100 ms DispatcherTimer to poll ROTTSteamUGCUpdater until
        /// subscribed content is synchronized, and only then starts the game. The locals below are
        /// captured by the tick lambda and persist across ticks.
        /// </summary>
        private void LauncherLaunchGame(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();

            Debug.WriteLine("Launching game...");

            // These controls are not re-enabled here, because every exit from the tick handler
            // ends in application shutdown.
            ExitButton.IsEnabled = false;
            NewsTextBlock.IsEnabled = false;
            AdvancedOptionsGrid.IsEnabled = false;
            PlayButton.IsEnabled = false;
            AdvancedOptions.IsEnabled = false;
            NewsTextBlock.Opacity = 0.5;
            AdvancedOptionsGrid.Opacity = 0.5;
            
            ProgressBarUnlit.Visibility = Visibility.Visible;
            // The lit bar starts at zero width and is widened on each tick from the reported
            // progress.
            ProgressBarLit.Width = 0;
            ProgressBarLit.Visibility = Visibility.Visible;

            DispatcherTimer ugcPollTimer = new DispatcherTimer();

            double ugcUpdatingProgress = 0.0d;
            bool updateDoneAndReady = false;
            // Buffers that the updater fills with the current item's title and file name on each
            // tick.
            StringBuilder titleBuffer = new StringBuilder(2048);
            StringBuilder fileNameBuffer = new StringBuilder(2048);
            // The last warning status shown; starting at OK means the first non-OK warning always
            // gets a box.
            ROTTSteamUGCUpdater.UpdatingStatus shownWarning = ROTTSteamUGCUpdater.UpdatingStatus.OK;

            // Without a subscription there is nothing to sync, so the flags are preset as finished
            // and the game starts on the first tick, about 100 ms after the timer starts.
            if (ROTTSteamUGCUpdater.IsApplicationSubscribedOnSteam() == false) {
                ugcUpdatingProgress = 100.0d;
                updateDoneAndReady = true;
            } else {
                ROTTSteamUGCUpdater.UpdateSubscribedMaps();
            }

            // Poll the UGC Updater for progress
            EventHandler ugcPollTimerTickHandler = null;
            // Declared as null first and assigned afterwards so the lambda can refer to itself
            // when it unsubscribes.
            ugcPollTimerTickHandler = (timerEventSender, timerEventArgs) => {
              
                // If the app is ready to run, do it.
                if (updateDoneAndReady) {

                    // Stopped and unsubscribed before anything else so no later tick runs this
                    // branch again.
                    ugcPollTimer.Stop();
                    ugcPollTimer.Tick -= ugcPollTimerTickHandler;
                    
                    // Cleanup runs before the game starts on the launch path, and also on the
                    // critical-error path below.
                    ROTTSteamUGCUpdater.Cleanup();
                    // The path is folderRoot\Binaries\<ExGetOSDir()>\ROTT.exe, and the stored
                    // command line is passed through unchanged.
                    Process gameProcess = Process.Start(MainWindow.folderRoot + "\\Binaries\\" + windowReference.ExGetOSDir() + "\\ROTT.exe", MainWindow.commandLineArgumentsForGame);

                    this.windowReference.Hide();

					// Wait for game to exit, then close the launcher.
					gameProcess.Refresh();
					// The loop runs inside the timer tick on the UI thread, so the hidden launcher
					// handles no messages until the game exits. Every 30 seconds it forces a
					// garbage collection, trims its own working set and refreshes the game's exit
					// state.
					while (!gameProcess.HasExited) {
						GC.Collect();
						GC.WaitForPendingFinalizers();
						EmptyWorkingSet(System.Diagnostics.Process.GetCurrentProcess().Handle);
						System.Threading.Thread.Sleep(30000);
						gameProcess.Refresh();
					}
					
					// Once the game has exited the launcher shuts down; its window is never shown
					// again.
					System.Windows.Application.Current.Shutdown();
                    
                    return;
                }

                ROTTSteamUGCUpdater.UpdatingStatus statusEnum;
                bool isCriticalError;
                // Updates the captured progress and ready flag. A ready flag set here is acted on
                // at the start of the next tick, so the bar draws its final width once before the
                // game launches.
                ROTTSteamUGCUpdater.QueryUpdatingStatus(out ugcUpdatingProgress, out updateDoneAndReady, out statusEnum, out isCriticalError);

                int fileIndexInQueue, filesCountInQueue;
                // Passes one less than each buffer's capacity as the length limit; the title feeds
                // the status text and the warning boxes.
                ROTTSteamUGCUpdater.QueryProcessedFileDetails(titleBuffer, titleBuffer.Capacity - 1, fileNameBuffer, fileNameBuffer.Capacity - 1, out fileIndexInQueue, out filesCountInQueue);

                // Clamped so the bar is never drawn wider than the unlit bar.
                if (ugcUpdatingProgress >= 100.0d) {
                    ugcUpdatingProgress = 100.0d;
                }
                
                // An empty title clears the status text.
                if (titleBuffer.Length > 0) {
                    UserFeedbackTextbox.Text = String.Format("Synchronizing with workshop: {0}", titleBuffer);
                } else {
                    UserFeedbackTextbox.Text = "";
                }

                 // Allow the process to continue in case of just a warning
                if (statusEnum != ROTTSteamUGCUpdater.UpdatingStatus.OK) {

                    // Cancel the update if it's a fatal error.
                    if (isCriticalError) {

                        // Fatal path: the timer is torn down and the updater cleaned up before the
                        // modal error box, then the application exits without launching the game.
                        ugcPollTimer.Stop();
                        ugcPollTimer.Tick -= ugcPollTimerTickHandler;
                        ROTTSteamUGCUpdater.Cleanup();                        

                        System.Windows.MessageBox.Show(ROTTSteamUGCUpdater.UpdatingStatusToHumanReadableString(statusEnum), "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Application.Current.Shutdown();
                        return;
                    } else { // If the error is just a warning, but continue with the game.
                        // Each warning is shown once: the timer keeps ticking while the box is open.
                        if (statusEnum != shownWarning)
                        {
                            // Only the most recent warning is remembered, so statuses A, B, A
                            // produce three boxes, while A, A, A produces one.
                            shownWarning = statusEnum;
                            string diagnosisMessage = string.Format("Subscribed Item Title: {0}\nWarning Message: {1}", titleBuffer.ToString(), ROTTSteamUGCUpdater.UpdatingStatusToHumanReadableString(statusEnum));
                            System.Windows.MessageBox.Show(diagnosisMessage, "Warning", System.Windows.MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                }

                // Progress is a 0 to 100 percentage scaled to the unlit bar's width; with a
                // 1088-wide unlit bar, 25 gives 272.
                ProgressBarLit.Width = (ProgressBarUnlit.Width / 100.0d) * ugcUpdatingProgress;

            };
            ugcPollTimer.Tick += ugcPollTimerTickHandler;
            // TimeSpan(days, hours, minutes, seconds, milliseconds), giving a 100 ms polling
            // interval.
            ugcPollTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            ugcPollTimer.Start();
        }

        /// <summary>
        /// Each preset handler stores its lower-case preset name, swaps the four preset images so
        /// only its own shows as selected, pulls the new values into the text boxes, then
        /// re-derives the arrow states. That last order matters because SetButtonStates reads the
        /// text boxes.
        /// </summary>
        private void SelectLowGraphics(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            GraphicSettings.SetGraphichSetting("low");
            this.low.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LowSettingSelectedBTN.png")));
            this.medium.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/MediumSettingUnselectedBTN.png")));
            this.high.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/HighSettingUnselectedBTN.png")));
            this.ludicrous.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LudicrousSettingUnselectedBTN.png")));
            ManuallyUpdateBindings();
            SetButtonStates();

        }

        /// <summary>
        /// Same sequence as SelectLowGraphics, with the "medium" preset.
        /// </summary>
        private void SelectMediumGraphics(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            GraphicSettings.SetGraphichSetting("medium");
            this.medium.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/MediumSettingSelectedBTN.png")));
            this.low.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LowSettingUnselectedBTN.png")));           
            this.high.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/HighSettingUnselectedBTN.png")));
            this.ludicrous.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LudicrousSettingUnselectedBTN.png")));
            ManuallyUpdateBindings();
            SetButtonStates();
        }

        /// <summary>
        /// Same sequence as SelectLowGraphics, with the "high" preset.
        /// </summary>
        private void SelectHighGraphics(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            GraphicSettings.SetGraphichSetting("high");
            this.high.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/HighSettingSelectedBTN.png")));
            this.low.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LowSettingUnselectedBTN.png")));
            this.medium.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/MediumSettingUnselectedBTN.png"))); 
            this.ludicrous.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LudicrousSettingUnselectedBTN.png")));
            ManuallyUpdateBindings();
            SetButtonStates();
        }

        /// <summary>
        /// Same sequence as SelectLowGraphics, with the "ludicrous" preset, which also selects the
        /// special accept sound.
        /// </summary>
        private void SelectLudicrousGraphics(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            GraphicSettings.SetGraphichSetting("ludicrous");
            this.ludicrous.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LudicrousSettingSelectedBTN.png")));
            this.low.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LowSettingUnselectedBTN.png")));
            this.medium.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/MediumSettingUnselectedBTN.png")));
            this.high.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/HighSettingUnselectedBTN.png")));
            ManuallyUpdateBindings();
            SetButtonStates();
        }

        //handler for the update game button
        private void LauncherUpdateGame(object sender, MouseButtonEventArgs e)
        {
            // The flag blocks a second patcher from starting while one is running. OutputHandler
            // clears it when the patch finishes or the patcher's output ends.
            if (!updateInProgress)
            {
                PlayClickSound();

                // Play and Update are disabled and the flag is set before the process starts, so
                // repeat clicks do nothing until the output handler clears the flag.
                EnableButtonsDuringUpdate(false);
                updateInProgress = true;

                ShowUserFeedback("Attempting updater connection");

                // Arguments form a fixed space-separated list whose second item is the install
                // folder ending in a backslash.
                string patchFolder = MainWindow.folderRoot + "\\";
                string patcherArguments = "patcher.example ";
                patcherArguments += patchFolder + " ";
                patcherArguments += "patcher.example ";
                patcherArguments += "1 ";
                patcherArguments += "0 ";
                patcherArguments += "60000 ";
                patcherArguments += "1";

                RaknetProcess = new Process();
                RaknetProcess.StartInfo.FileName = MainWindow.folderRoot + "\\Binaries\\RakNetPatcher.exe";
                RaknetProcess.StartInfo.Arguments = patcherArguments;

                // Redirecting standard output requires UseShellExecute to be false; CreateNoWindow
                // keeps the patcher's console hidden.
                RaknetProcess.StartInfo.UseShellExecute = false;
                RaknetProcess.StartInfo.RedirectStandardOutput = true;
                RaknetProcess.StartInfo.CreateNoWindow = true; 

                // The handler is attached before Start and reading begins after it, because
                // BeginOutputReadLine needs a started process. Lines then arrive on a thread-pool
                // thread, which is why OutputHandler marshals every UI change.
                RaknetProcess.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);

                //* Start process and handlers
                RaknetProcess.Start();
                
                RaknetProcess.BeginOutputReadLine();
            }
        }

        /// <summary>
        /// Handles each line the patcher writes. It recognizes the connection message, the finished
        /// message and lines beginning "Downloading:", and ignores any other line.
        /// </summary>
        private void OutputHandler(object sender, DataReceivedEventArgs output)
        {
            String data = output.Data;
            // A null line marks the end of the output stream: the patcher has exited, finished or
            // not, so the buttons come back. Empty lines are ignored.
            if (data == null)
            {
                EnableButtonsDuringUpdate(true);
                updateInProgress = false;
            }
            // The null case also falls through to here and is skipped, as are empty lines.
            if (!String.IsNullOrEmpty(data))
            {
                if (data.Contains("ID_CONNECTION_REQUEST_ACCEPTED"))
                {
                    ShowUserFeedback("Connection established - Preparing to download...");                   
                    
                    return;
                }

                if (data.Contains("ID_AUTOPATCHER_FINISHED"))
                {
                    ShowUserFeedback("Game was successfully patched!");

                    // On completion the bar is set to full width and then hidden along with the
                    // status widgets, and the version label is reloaded from version.txt.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        ProgressBarLit.Width = 1088;
                        ProgressBarLit.Visibility = System.Windows.Visibility.Hidden;
                        ProgressBarUnlit.Visibility = System.Windows.Visibility.Hidden;
                        rottSpinningIcon.Visibility = System.Windows.Visibility.Hidden;
                        CurrentStatusHeaderTextBlock.Visibility = System.Windows.Visibility.Hidden;
                        CurrentStatusTextBlock.Visibility = System.Windows.Visibility.Hidden;

                        GetVersion();
                    }));


                    // Returning here keeps the finished line from being parsed as a progress line.
                    EnableButtonsDuringUpdate(true);
                    updateInProgress = false;
                    return;
                }


                // Progress lines are split on single spaces and read by position: token 0 is
                // "Downloading:", token 2 the percentage, token 4 a '/'-separated path, and tokens
                // 5 and 6 "done/total" byte counts for the file and overall. A line with fewer
                // than seven tokens throws on indexing.
                String[] msgComponents = data.Split(' ');
                if (msgComponents[0] == "Downloading:")
                {
                    // Keeps only the part after the last '/', e.g. "a/b/file.dat" gives
                    // "file.dat"; with no '/', LastIndexOf returns -1 and the whole token is kept.
                    String currentFile = msgComponents[4].Substring(msgComponents[4].LastIndexOf('/') + 1);

                    //* Handle Progress bar
                    String progressAsNumberStr = Regex.Replace(msgComponents[2], "[^0-9]", "");
                    // Every non-digit is stripped, so "45%" becomes 45 and the fraction 0.45; a
                    // token with no digits leaves an empty string and Parse throws
                    // FormatException.
                    double progressPercentage = Double.Parse(progressAsNumberStr) * 0.01f;

                    double block = 17; // 15 block width + 2 spacing
                    double value = 1088 * progressPercentage;
                    // The bar snaps to whole blocks: 0.45 × 1088 = 489.6, and 489.6 / 17 = 28.8,
                    // floored to 28, so the bar is drawn at 28 × 17 = 476.
                    double numBlocks = Math.Floor(value / block);

                    //* Format block count status
                    String[] fileTransferStats = Regex.Replace(msgComponents[5], @"[^0-9/]", "").Split('/');
                    // Everything except digits and '/' is removed before splitting, so a token
                    // such as "(1024/4096)" yields 1024 and 4096.
                    long fileBytesTransferred = Int64.Parse(fileTransferStats[0]);
                    long fileBytesTotal = Int64.Parse(fileTransferStats[1]);
                    String fileStatsReport = GetStatisticsFormattedString(fileBytesTransferred, fileBytesTotal);

                    //* Format overall status
                    String[] overallTransferStats = Regex.Replace(msgComponents[6], @"[^0-9/]", "").Split('/');
                    long overallBytesTransferred = Int64.Parse(overallTransferStats[0]);
                    long overallBytesTotal = Int64.Parse(overallTransferStats[1]);
                    String overallStatsReport = GetStatisticsFormattedString(overallBytesTransferred, overallBytesTotal);

                    // Parsing happens on the output thread; only the control updates are
                    // marshalled.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        UserFeedbackTextbox.Text = String.Format("Current file: {0} {1}", currentFile, msgComponents[2]);

                        // Status widgets hidden by an earlier completion are shown again when a
                        // new download line arrives.
                        if (ProgressBarLit.Visibility == System.Windows.Visibility.Hidden)
                        {
                            ProgressBarLit.Visibility = System.Windows.Visibility.Visible;
                            ProgressBarUnlit.Visibility = System.Windows.Visibility.Visible;
                            rottSpinningIcon.Visibility = System.Windows.Visibility.Visible;
                            CurrentStatusHeaderTextBlock.Visibility = System.Windows.Visibility.Visible;
                            CurrentStatusTextBlock.Visibility = System.Windows.Visibility.Visible;
                        }

                        ProgressBarLit.Width = numBlocks * block;
                        CurrentStatusTextBlock.Text = fileStatsReport + Environment.NewLine + overallStatsReport;
                    }));
                }
            }
        }

        //this method takes in the bytes downloaded and total bytes to download and returns a formatted string mostly for human readability
        private String GetStatisticsFormattedString(double partial, double total)
        {
            String statistics = "";

            // The unit follows the total: under 10 MB (10,485,760 bytes) in whole KB, under 1.1 GB
            // (about 1,181,116,006 bytes) in MB with two decimals, otherwise in GB with three.
            // E.g. 2,621,440 of 5,242,880 gives "2,560KB / 5,120KB (50%)", with separators
            // following the current culture.
            if (total < 1024 * 1024 * 10)// 10 megabytes
            {
                // A zero total makes the percentage NaN or infinity rather than throwing, because
                // the division is done in double.
                statistics = String.Format("{0:N0}KB / {1:N0}KB ({2:N0}%)", (partial / 1024), (total / 1024), 100.0 * (partial / total));
            }
            else if (total < 1024 * 1024 * 1024 * 1.1) // 1.1gb
            {
                statistics = String.Format("{0:N2}MB / {1:N2}MB ({2:N0}%)", (partial / 1048576), (total / 1048576), 100.0 * (partial / total));
            }
            else
            {
                statistics = String.Format("{0:N3}GB / {1:N3}GB ({2:N0}%)", (partial / 1073741824), (total / 1073741824), 100.0 * (partial / total));
            }

            return statistics;
        }

        //helper method to write out some text to our update text block
        private void ShowUserFeedback(String message)
        {
            // Callable from the patcher's output thread because the text change is marshalled with
            // a blocking Invoke.
            this.Dispatcher.Invoke(new Action(() =>
            {
                UserFeedbackTextbox.Text = message;
            }));
        }

        // Misc sounds

        private void OnMouseOver(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hover sound at volume .2; PlayGameOnMouseOver and AdvancedOptionsOnMouseOver repeat
            // this same sequence with the same file.
            ResourceMediaPlayer launcherResource = new ResourceMediaPlayer();

            // Play click sound from resource file embedded in our application
            launcherResource.PlayResourceFile(new Uri("ROTTLauncher;component/Media/Menu_Select11.wav", UriKind.Relative));
            launcherResource.Volume = .2;
            launcherResource = null;
        }

        private void PlayClickSound()
        {
            // Click sound used by most buttons; same create, play and set-volume sequence as the
            // hover sound, with a different file.
            ResourceMediaPlayer launcherResource = new ResourceMediaPlayer();

            // Play click sound from resource file embedded in our application
            launcherResource.PlayResourceFile(new Uri("ROTTLauncher;component/Media/Menu_Select03.wav", UriKind.Relative));
            launcherResource.Volume = .2;
            launcherResource = null;
        }

        private void PlayLudicrousSound()
        {
            // Played instead of the click when settings are accepted while the stored preset is
            // "ludicrous".
            ResourceMediaPlayer launcherResource = new ResourceMediaPlayer();

            // Play click sound from resource file embedded in our application
            launcherResource.PlayResourceFile(new Uri("ROTTLauncher;component/Media/Placeholder.wav", UriKind.Relative));
            launcherResource.Volume = .2;
            launcherResource = null;
        }

        //button click handlers for the graphical options page
        

        private void GraphicSettingForwardDown(object sender, MouseButtonEventArgs e)
        {
            // GetNameValue splits the sender's name at "forwardBTN", e.g. "X_forwardBTN" gives the
            // prefix "X_", from which the sibling text box X_graphicSetting and the back button
            // are found.
            string[] name = GetNameValue(sender, "forwardBTN");
            Rectangle forward = this.FindName(name[1]) as Rectangle;
            forward.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionDownBTN.png")));
           

            TextBox textBoxName = this.FindName(name[0] + "graphicSetting") as TextBox;

            // The new text flows into GraphicSettings through the two-way binding; forward is
            // disabled at Ludicrous below, as it is in SetButtonStates.
            textBoxName.Text = changeTextboxValue(textBoxName.Text, true);
            
            // Special ludicrous case. Last option, forward is disabled.
            if (textBoxName.Text == "Ludicrous")
            {
                forward.IsEnabled = false;
            }

            // Any forward step leaves the value above the first, so a disabled back button is
            // restored to its normal image and re-enabled.
            Rectangle back = this.FindName(name[0] + "backBTN") as Rectangle;
            if (back.IsEnabled == false)
            {
                back.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
                back.IsEnabled = true;
            }

            // An arrow edit means the values no longer match a preset, so the stored preset name
            // becomes "Custom".
            GraphicSettings.SetGraphichSetting("Custom");
        }

        private void GraphicSettingForwardUp(object sender, MouseButtonEventArgs e)
        {
            string[] name = GetNameValue(sender, "forwardBTN");
            Rectangle forward = this.FindName(name[1]) as Rectangle;

            // Restores the normal image on release only while the button is enabled, so a button
            // disabled on press keeps its pressed image.
            if (forward.IsEnabled)
            {
                forward.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
            }
        }

        private void GraphicSettingBackDown(object sender, MouseButtonEventArgs e)
        {
            // Mirror of GraphicSettingForwardDown: steps the value back, disables back at Low and
            // re-enables forward.
            string[] name = GetNameValue(sender, "backBTN");
            Rectangle back = this.FindName(name[1]) as Rectangle;
            back.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionDownBTN.png")));

            TextBox textBoxName = this.FindName(name[0] + "graphicSetting") as TextBox;
            textBoxName.Text = changeTextboxValue(textBoxName.Text, false);

            // Special Low case. First option, back is disabled.
            if (textBoxName.Text == "Low")
            {
                back.IsEnabled = false;
            }

            Rectangle forward = this.FindName(name[0] + "forwardBTN") as Rectangle;
            if (forward.IsEnabled == false)
            {
                forward.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
                forward.IsEnabled = true;
            }

            GraphicSettings.SetGraphichSetting("Custom");
        }

        private void GraphicSettingBackUp(object sender, MouseButtonEventArgs e)
        {
            // Splits at '_'; only the full name in name[1] is used here, so the form of the prefix
            // does not matter.
            string[] name = GetNameValue(sender, "_");
            Rectangle back = this.FindName(name[1]) as Rectangle;

            if (back.IsEnabled)
            {
                back.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
            }
        }

        /// <summary>
        /// For two-value settings forward is active on the Off side; changeTextboxValue toggles Off
        /// to On whatever the direction, after which forward stays disabled until back is pressed.
        /// </summary>
        private void GraphicSettingOnDown(object sender, MouseButtonEventArgs e)
        {
            string[] name = GetNameValue(sender, "forwardBTN");
            Rectangle forward = this.FindName(name[1]) as Rectangle;
            forward.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionDownBTN.png")));

            TextBox textBoxName = this.FindName(name[0] + "graphicSetting") as TextBox;

            textBoxName.Text = changeTextboxValue(textBoxName.Text, true);

            
            // Only two options, this button is done until the other is pressed
            forward.IsEnabled = false;
            

            Rectangle back = this.FindName(name[0] + "backBTN") as Rectangle;
            if (back.IsEnabled == false)
            {
                back.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionUpBTN.png")));
                back.IsEnabled = true;
            }

            GraphicSettings.SetGraphichSetting("Custom");
        }
        /// <summary>
        /// Counterpart for the back button: toggles On to Off, since the direction flag is ignored
        /// for On and Off, then disables back and re-enables forward.
        /// </summary>
        private void GraphicSettingOffDown(object sender, MouseButtonEventArgs e)
        {
            string[] name = GetNameValue(sender, "backBTN");
            Rectangle back = this.FindName(name[1]) as Rectangle;
            back.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/PreviousOptionDownBTN.png")));

            TextBox textBoxName = this.FindName(name[0] + "graphicSetting") as TextBox;

            textBoxName.Text = changeTextboxValue(textBoxName.Text, true);


            // Only two options, this button is done until the other is pressed
            back.IsEnabled = false;

            Rectangle forward = this.FindName(name[0] + "forwardBTN") as Rectangle;
            if (forward.IsEnabled == false)
            {
                forward.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/NextOptionUpBTN.png")));
                forward.IsEnabled = true;
            }

            GraphicSettings.SetGraphichSetting("Custom");
        }

        //* Parses the String previously passed in sender to retrieve the first portion before the delimiter
        private String[] GetNameValue(Object value, String delimiter)
        {
            // Returns the part of the name before the delimiter plus the full name. It throws if
            // the sender is not a DependencyObject, or if its name lacks the delimiter, since
            // IndexOf then returns -1 and Substring rejects a negative length.
            DependencyObject obj = value as DependencyObject;
            String name = obj.GetValue(FrameworkElement.NameProperty) as String;
            String prefix = name.Substring(0, name.IndexOf(delimiter));

            String[] resultValue = { prefix, name };

            return resultValue;
        }

        //method used to change the label for a given graphichsetting
        private string changeTextboxValue(string text, bool forward)
        {
            // Four-step scale in order; stepping wraps at both ends, e.g. forward from Ludicrous
            // gives Low and back from Low gives Ludicrous.
            string[] options = { "Low", "Medium", "High", "Ludicrous" };
            string result = "";

            // special cases
            if (text == "On")
            {
                // On and Off simply toggle, ignoring the direction flag.
                result = "Off";
                return result;
            }
            if (text == "Off")
            {
                result = "On";
                return result;
            }

            // count holds the index of the option being compared; text that matches none of the
            // four leaves result empty, and that empty string becomes the text box's value.
            int count = 0;
            foreach (string option in options)
            {
                if (option == text)
                {
                    if (forward)
                    {
                        if (count != 3)
                        {
                            result = options[count + 1];
                        }
                        else
                        {
                            result = options[0];//we want to cycle between the options
                        }

                    }
                    else if (!forward)
                    {
                        if (count != 0)
                        {
                            result = options[count - 1];
                        }
                        else
                        {
                            result = options[3];//we want to cycle between the options
                        }
                    }
                }

                count++;
            }

            return result;
        }


        /// <summary>
        /// Plays the hover sound and swaps the Play button to its hover image; PlayGameOnMouseOut
        /// restores the normal image.
        /// </summary>
        private void PlayGameOnMouseOver(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ResourceMediaPlayer launcherResource = new ResourceMediaPlayer();
            launcherResource.PlayResourceFile(new Uri("ROTTLauncher;component/Media/Menu_Select11.wav", UriKind.Relative));
            launcherResource.Volume = .2;
            launcherResource = null;
            PlayButton.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LauncherPlayBTNHover.png")));
        }

        private void PlayGameOnMouseOut(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PlayButton.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LauncherPlayBTN.png")));
        }

        /// <summary>
        /// Same hover sound and image swap for the advanced options button;
        /// AdvancedOptionsOnMouseOut restores its normal image.
        /// </summary>
        private void AdvancedOptionsOnMouseOver(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ResourceMediaPlayer launcherResource = new ResourceMediaPlayer();

            // Play click sound from resource file embedded in our application
            launcherResource.PlayResourceFile(new Uri("ROTTLauncher;component/Media/Menu_Select11.wav", UriKind.Relative));
            launcherResource.Volume = .2;
            launcherResource = null;
            AdvancedOptions.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LauncherAdvancedOptionsBTNHover.png")));
        }

        private void AdvancedOptionsOnMouseOut(object sender, System.Windows.Input.MouseEventArgs e)
        {
            AdvancedOptions.Fill.SetValue(ImageBrush.ImageSourceProperty, new BitmapImage(new Uri("pack://application:,,,/Images/LauncherAdvancedOptionsBTN.png")));
        }
    }
}
