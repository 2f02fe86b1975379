/*
 * Runs the startup splash. A progress display fades in, then a 20 ms timer polls the shared
 * download progress until configuration has loaded. LoadUI then builds a hidden presenter that
 * ignores input and fills in the localized texts and buttons. After the presenter's first layout
 * pass, four 222 ms ticks go by before the progress display is swapped for the welcome panel.
 * Clicking Run fades that panel away, enables the presenter and blur-fades in a rendered snapshot
 * of its default view before the live presenter is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Infusion.Silverlight.Controls;
using TransitionCommon;
using System.Windows.Browser;

namespace WordTransitionHelper
{
    public partial class LoadingPresenter : UserControl
    {
        private bool IsAdminMode = false;
        private DispatcherTimer loadTimer = new DispatcherTimer();
        private DispatcherTimer displayTimer = new DispatcherTimer();
        private bool firstTime = true;
        private int displayCounter = 0;

        /// <summary>
        /// This presenter is shown after loading; with IsAdminMode false, the constructor creates a
        /// FlipPresenter.
        /// </summary>
        private TransitionPresenterBase uc;

        public LoadingPresenter()
        {
            this.InitializeComponent();

            loadTimer.Interval = new TimeSpan(0, 0, 0, 0, 20); //0.02 seconds
            loadTimer.Tick += new EventHandler(LoadTimer_Tick);

            this.LayoutUpdated += new EventHandler(LoadingPresenter_LayoutUpdated);

            buttonRun.Click += new RoutedEventHandler(Run_Click);
            stb_progressFadeOut.Completed += new EventHandler(stb_progressFadeOut_Completed);
            stb_progressFadeIn.Completed += new EventHandler(stb_progressFadeIn_Completed);
            stb_fadeLoadingPanel.Completed += new EventHandler(LoadingFadeDone);

            // Polling does not start here: the fade-in's Completed handler starts loadTimer, so
            // progress is read only after the fade-in finishes.
            this.stb_progressFadeIn.Begin();

            if (IsAdminMode)
                this.uc = new TestPresenter();
            else
                this.uc = new FlipPresenter();
        }

        private void LoadingPresenter_LayoutUpdated(object sender, EventArgs e)
        {
            // Re-centers the progress canvas on every layout pass; for example, an 800-wide
            // control and a 200-wide canvas give a left offset of 400 - 100 = 300.
            Canvas.SetLeft(progressCanvas, this.ActualWidth / 2 - progressCanvas.ActualWidth / 2);
            Canvas.SetTop(progressCanvas, this.ActualHeight / 2 - progressCanvas.ActualHeight / 2);
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            progress.Value = ConfigManager.ProgressPercentage;
            // F0 rounds to no decimals, so 42.6 is shown as "43%".
            percentageText.Text = ConfigManager.ProgressPercentage.ToString("F0") + "%";

            if (ConfigManager.Loaded)
            {
                welcomeText.Text = LibraryStringManager.GetStringByName("WelcomeText");
                infoText.Text = LibraryStringManager.GetStringByName("InfoText");
                // The timer is stopped before LoadUI, so LoadUI and its displayTimer.Tick
                // subscription run only once.
                loadTimer.Stop();
                LoadUI();
            }
        }

        private void LoadUI()
        {
            //After resource is downloaded, start to launch custom presenter
            this.uc.LayoutUpdated += 
                new EventHandler(uc_LayoutUpdated);
            
            // The presenter starts transparent and ignores input; LoadingFadeDone and FadeInDone
            // undo both only after the user clicks Run.
            uc.Opacity = 0.0;
            this.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);
            this.uc.FontFamily = new FontFamily(ConfigManager.MetaData.FontFamily);
            uc.InitializeViews();
            uc.IsHitTestVisible = false;
            LayoutRoot.Children.Add(uc);

            btnClose.Content = LibraryStringManager.GetStringByName("btnCloseTxt");
            TextBlock tbCloseToolTipTxt = new TextBlock();
            tbCloseToolTipTxt.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tbCloseToolTipTxt.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
            tbCloseToolTipTxt.Text = LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = tbCloseToolTipTxt;
            btnReference.Content = LibraryStringManager.GetStringByName("btnReferneceTxt");
            // The ReffLink string must be an absolute URI; otherwise the Uri constructor throws
            // and the rest of LoadUI does not run.
            btnReference.NavigateUri = new Uri(LibraryStringManager.GetStringByName("ReffLink"),UriKind.Absolute);
            TextBlock tbRefLinkToolTipTxt = new TextBlock();
            tbRefLinkToolTipTxt.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            tbRefLinkToolTipTxt.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
            tbRefLinkToolTipTxt.Text = LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = tbRefLinkToolTipTxt;
            tbCopyright.Text = LibraryStringManager.GetStringByName("tbCopyright");
            tbCopyright.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            percentageText.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            welcomeText.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            infoText.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
            StartTB.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;

            TextBlock tbInstallToolTipTxt = new TextBlock();
            tbInstallToolTipTxt.TextWrapping = TextWrapping.Wrap;
            tbInstallToolTipTxt.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
			tbInstallToolTipTxt.FontFamily = Infusion.Silverlight.Controls.FontManager.FontFamily;
			// When the app is installed, the install button shows the uninstall texts, and when it
			// also runs out of browser the close button is hidden.
			if (Application.Current.InstallState == InstallState.Installed) {
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    btnClose.Visibility = Visibility.Collapsed;
                }
                tbInstallToolTipTxt.Text = LibraryStringManager.GetStringByName("UninstallTxt");
                if (tbInstallToolTipTxt.ActualWidth > 650) tbInstallToolTipTxt.Width = 650;
                btnInstall.Content = LibraryStringManager.GetStringByName("UninstallBtnTxt");
            } else {
                btnInstall.Content = LibraryStringManager.GetStringByName("btnInstallTxt");
                tbInstallToolTipTxt.Text = LibraryStringManager.GetStringByName("btnInstallToolTip");
			}
			btnInstallToolTip.Content = tbInstallToolTipTxt;

            topNavButtons.Visibility = Visibility.Visible;

            tbAppTitle.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
			string appTitle = LibraryStringManager.GetStringByName("AppTitleTxt");
			// Splitting on ® lets each mark be drawn smaller: "Word® Helper" becomes the runs
			// "Word", a 12-point "®" and " Helper", while a title with no ® gives one part and is
			// set as plain text.
			string[] parts = appTitle.Split('®');
            if (parts.Length > 1)
            {
                tbAppTitle.Inlines.Clear();
                for (int i = 0; i < parts.Length; i++)
                {
                    Run partRun = new Run();
                    partRun.Text = parts[i];
                    tbAppTitle.Inlines.Add(partRun);
                    if (i < parts.Length - 1)
                    {
                        Run markRun = new Run();
                        markRun.Text = "®";
                        markRun.FontSize = 12;
                        tbAppTitle.Inlines.Add(markRun);                        
                    }
                }
            }
            else
                tbAppTitle.Text = LibraryStringManager.GetStringByName("AppTitleTxt");
            StartRun.Text = LibraryStringManager.GetStringByName("StartBtn");

            displayTimer.Interval = new TimeSpan(0, 0, 0, 0, 222); //0.222 seconds
            // displayTimer is only set up here; uc_LayoutUpdated starts it on the presenter's
            // first layout pass.
            displayTimer.Tick += new EventHandler(DisplayTimer_Tick);
        }

        private void uc_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires on every layout pass, so this flag makes sure the display timer
            // is started just once.
            if (firstTime)
            {
                firstTime = false;
                displayTimer.Start();
            }
        }

        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            displayCounter++;
            // The fourth tick, about 4 × 222 = 888 ms after the first layout, stops the timer and
            // starts fading out the progress display.
            if (displayCounter == 4)
            {
                displayTimer.Stop();
                stb_progressFadeOut.Begin();
            }
        }

        private void ProgressFadeDone(object sender, EventArgs e)
        {
            stb_progressFadeOut.Begin();
        }

        private void Run_Click(object sender, RoutedEventArgs e)
        {
            stb_fadeLoadingPanel.Begin();
        }

        private void LoadingFadeDone(object sender, EventArgs e)
        {
            // Input is enabled only now, after the loading panel has faded and been collapsed.
            uc.IsHitTestVisible = true;
            tbAppTitle.Visibility = Visibility.Collapsed;
            loadingPanel.Visibility = Visibility.Collapsed;

            uc.LoadDefaultView();
            // The default view is rendered into transitionImage, which blur-fades in over 750 ms
            // while the live presenter is still transparent.
            uc.RenderElement(uc, transitionImage, true);
            AnimationUtil.BlurFadeElement(transitionImage, false, 750, FadeInDone);                                       
        }

        private void FadeInDone(object sender, EventArgs e)
        {
            uc.Opacity = 1.0;
            transitionImage.Visibility = Visibility.Collapsed;
            // Clears the snapshot reference once the live presenter is shown at full opacity.
            transitionImage.Source = null;
        }

        private void stb_progressFadeOut_Completed(object sender, EventArgs e)
        {
            // The progress canvas is replaced by the loading panel, which is made transparent and
            // then blur-faded in over 700 ms.
            progressCanvas.Visibility = Visibility.Collapsed;
            loadingPanel.Visibility = Visibility.Visible;
            loadingPanel.Opacity = 0.0;
            AnimationUtil.BlurFadeElement(loadingPanel, false, 700, null);
        }

        private void stb_progressFadeIn_Completed(object sender, EventArgs e)
        {
            loadTimer.Start();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Calls a script function named CloseWindow on the hosting HTML page.
            HtmlPage.Window.Invoke("CloseWindow");
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // An InvalidOperationException is reported with the IsInstalled message; any other
            // failure shows the DetachError text followed by the exception message.
            try
            {
                Application.Current.Install();
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(LibraryStringManager.GetStringByName("IsInstalled"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LibraryStringManager.GetStringByName("DetachError") + Environment.NewLine + ex.Message);
            }
        }
    }
}
