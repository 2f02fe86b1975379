/*
 * Drives a Silverlight learning tool that turns between a ribbon-style control and a menu control
 * and plays command sequences on them. The constructor registers the controls in Views and hooks
 * their click, hover and backstage animation events. InitializeViews then loads Sequences.xml and
 * fills in the localized text and fonts. Hovering an interactive item writes formatted path text.
 * Clicking it looks up the named sequence and either runs it at once or hides child windows and
 * calls FlipIt; a flip toward the ribbon runs that sequence when it ends. runName,
 * runSequenceOnFinish and the frontSideEle/backSideEle pair are the state shared between the click
 * handlers, FlipIt and the two flip-done handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infusion.Silverlight.Controls;
using System.Windows.Browser;
using System.Windows.Media;
using System.Windows.Documents;
using System.Linq;
using System.Windows.Input;

namespace WordTransitionHelper
{
    public partial class FlipPresenter : TransitionCommon.TransitionPresenterBase
    {
        /// <summary>
        /// Name of the sequence from the last interactive click; FrontSideFlipDone looks it up
        /// again with GetSequence after a flip toward the ribbon, so it must be set before such a
        /// flip finishes.
        /// </summary>
        private string runName = "";

        /// <summary>
        /// Set by FlipIt: true when flipping toward the ribbon, which makes FrontSideFlipDone run
        /// the runName sequence; false makes it call MenuCtrl.ClickMe instead.
        /// </summary>
        private bool runSequenceOnFinish = false;
        /// <summary>
        /// Keys passed to LibraryStringManager for the bread crumb title; FlipIt picks one of the
        /// two depending on flip direction.
        /// </summary>
        private const string PathText2003 = "2003PathText";
        private const string PathText2010 = "2010PathText";
        private const string BackText = "Back";
        /// <summary>
        /// Images animated instead of the real controls during a flip; frontSide belongs to the
        /// destination control and backSide to the one being turned away.
        /// </summary>
        Image frontSide = new Image();
        Image backSide = new Image();
        /// <summary>
        /// Real controls of the current or last flip: frontSideEle is the destination and
        /// backSideEle the one turned away; both stay null until the first flip.
        /// </summary>
        private FrameworkElement backSideEle = null; 
        private FrameworkElement frontSideEle = null;

        public FlipPresenter()
        {
            InitializeComponent();
            // Both images stay collapsed except while a flip runs; FrontSideFlipDone and
            // BackSideFlipDone collapse them again.
            this.frontSide.Visibility = Visibility.Collapsed;
            this.backSide.Visibility = Visibility.Collapsed;
            // Added after InitializeComponent, so they are the last children of LayoutRoot and,
            // with no z-index set, draw above the XAML controls they overlay.
            this.LayoutRoot.Children.Add(this.frontSide);
            this.LayoutRoot.Children.Add(this.backSide);
            //Infusion 2010 Control Start
            this.RibbonCtrl2010.RibbonCtrl2010.SetMode(true);
            // A control takes part in the hover and click wiring below and in localization in
            // InitializeViews only if it is added to Views before the loop at the end of this
            // constructor.
            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, false, false, this.RibbonCtrl2010, new System.Windows.Point(14, 134), 0));
            this.Views.Add(new TransitionCommon.TransitionViewMetaData(true, false, false, this.MenuCtrl, new System.Windows.Point(14, 134), 0));
            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageCtrl, new System.Windows.Point(0, 50), 0));
            // Backstage animations toggle the ribbon's selected tab: animating in sets it to -1
            // and animating out sets it back to 0.
            Project2010BackstageCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageInfoCtrl, new System.Windows.Point(150, 60), 0));
            Project2010BackstageInfoCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageInfoCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageShareCtrl, new System.Windows.Point(150, 60), 0));
            Project2010BackstageShareCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageShareCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageOptionsCtrl, new System.Windows.Point(160, 60), 0));
            Project2010BackstageOptionsCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageOptionsCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);
         
            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageShareEMailCtrl, new System.Windows.Point(455, 55), 0));
            Project2010BackstageShareCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageShareCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageHelpCtrl, new System.Windows.Point(140, 60), 0));
            Project2010BackstageHelpCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageHelpCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstagePrintCtrl, new System.Windows.Point(145, 80), 0));
            Project2010BackstagePrintCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstagePrintCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageNewCtrl, new System.Windows.Point(150, 60), 0));
            Project2010BackstageNewCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageNewCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            this.Views.Add(new TransitionCommon.TransitionViewMetaData(false, true, false, this.Project2010BackstageRecentCtrl, new System.Windows.Point(150, 60), 0)); 
            Project2010BackstageRecentCtrl.OnAnimatedIn += new EventHandler(BackstageCtrl_OnAnimatedIn);
            Project2010BackstageRecentCtrl.OnAnimatedOut += new EventHandler(BackstageCtrl_OnAnimatedOut);

            //Infusion 2010 Control End

            foreach (TransitionCommon.TransitionViewMetaData meta in this.Views)
            {
                // The two checks are independent, so a control implementing both interfaces gets
                // both sets of handlers.
                if (meta.GetControl() is TransitionCommon.ITransitionViewInteractive)
                {
                    TransitionCommon.ITransitionViewInteractive objItemInteractive = meta.GetControl() as TransitionCommon.ITransitionViewInteractive;
                    objItemInteractive.Click += new TransitionCommon.ClickEventHandler(this.ViewInteractiveItem_Click);
                    objItemInteractive.MouseOver += new TransitionCommon.ToolTipHandler(this.ViewInteractiveItem_MouseOver);
                    objItemInteractive.MouseOff += new TransitionCommon.ToolTipHandler(this.ViewInteractiveItem_MouseOff);
                }
                if (meta.GetControl() is TransitionCommon.ITransitionViewPassive)
                {
                    TransitionCommon.ITransitionViewPassive objItemPassive = meta.GetControl() as TransitionCommon.ITransitionViewPassive;
                    objItemPassive.Click += new TransitionCommon.ClickEventHandler(this.ViewPassive_Click);
                }

            }
            // A mouse up anywhere on the presenter goes through FlipPresenter_MouseLeftButtonUp,
            // which may start a flip.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(FlipPresenter_MouseLeftButtonUp);
        }

        /// <summary>
        /// On Backstage View Showing show selected tab of the ribbon as "No Tab Selected".
        /// </summary>
        /// <param name="sender">Object invoking this event.</param>
        /// <param name="e">Event Arguments.</param>
        private void BackstageCtrl_OnAnimatedIn(object sender, EventArgs e)
        {
            this.RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = -1;
        }

        /// <summary>
        /// On Backstage View Hides show selected tab of the ribbon to "Home Tab".
        /// </summary>
        /// <param name="sender">Object invoking event.</param>
        /// <param name="e">Event Arguments.</param>
        private void BackstageCtrl_OnAnimatedOut(object sender, EventArgs e)
        {
            this.RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = 0;
        }

        /// <summary>
        /// Restore back ribbon if clicked on any where on Learningtool.
        /// </summary>
        /// <param name="sender">object invoking the event.</param>
        /// <param name="e">Instance of Event Arguments.</param>
        void FlipPresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // After a flip the ribbon's opacity is 1 if it was the destination and 0 otherwise,
            // and during a flip it is 0. This therefore acts only while the ribbon is showing, and
            // then flips to MenuCtrl the same way a passive click does.
            if (this.RibbonCtrl2010.Opacity == 1)
                ViewPassive_Click("",string.Empty);           
        }        

        /// <summary>
        /// Reads XML/Sequences.xml from the resource package named by ConfigManager.ResourceZIP and
        /// passes it to LoadXML. It then localizes each view registered in the constructor and sets
        /// the localized labels, tooltips, link and fonts.
        /// </summary>
        public override void InitializeViews()
        {
            System.Windows.Resources.StreamResourceInfo sri = Application.GetResourceStream(TransitionCommon.ConfigManager.ResourceZIP, new Uri("XML/Sequences.xml", UriKind.Relative));
            LoadXML(sri.Stream);
            foreach (TransitionCommon.TransitionViewMetaData meta in this.Views)
            {             
                   TransitionCommon.ITransitionView viewItem = meta.GetControl() as TransitionCommon.ITransitionView;
                   viewItem.Localize("");
            }

            //Infusion 2010 Control Start
            //Set the Bread Crumb title of the Learning Tool.
            this.BreadCrumbTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName(PathText2010);
            //Set the Close button Text based on the version.
            btnClose.FontSource = FontManager.FontSource;
            btnClose.Content = TransitionCommon.LibraryStringManager.GetStringByName("btnCloseTxt");
            //Set the Close tooltip text based on the version.
            TextBlock tbCloseToolTipTxt = new TextBlock();
            tbCloseToolTipTxt.FontSource = FontManager.FontSource;
            tbCloseToolTipTxt.FontFamily = FontManager.FontFamily;
            tbCloseToolTipTxt.Text = TransitionCommon.LibraryStringManager.GetStringByName("btnCloseToolTip");
            btnCloseToolTip.Content = tbCloseToolTipTxt;
            //Set the Reference button Text based on the version.
            btnReference.Content = TransitionCommon.LibraryStringManager.GetStringByName("btnReferneceTxt");
            //Set the Reference tooltip text based on the version.
            TextBlock tbRefLinkToolTipTxt = new TextBlock();
            tbRefLinkToolTipTxt.FontSource = FontManager.FontSource;
            tbRefLinkToolTipTxt.FontFamily = FontManager.FontFamily;
            tbRefLinkToolTipTxt.Text = TransitionCommon.LibraryStringManager.GetStringByName("btnReferneceToolTip");
            btnReferneceToolTip.Content = tbRefLinkToolTipTxt;
            //Set the Link of the Reference button.
            this.btnReference.NavigateUri = new Uri(TransitionCommon.LibraryStringManager.GetStringByName("ReffLink"), UriKind.Absolute);
            //Set the Try Another Command text based on the version.
            TryAnother.Text = TransitionCommon.LibraryStringManager.GetStringByName("TryAnother");
            TryAnother.FontSource = FontManager.FontSource;
            //Set the command title in the ribbon Control.
            tb2010CmdTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName("tb2010CmdTitle");
            tb2010CmdTitle.FontSource = FontManager.FontSource;
            //Set the command title in the Menu Control.
            tb2003CmdTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName("tb2003CmdTitle");
            tb2003CmdTitle.FontSource = FontManager.FontSource;
            //Set the FontSource for the TextBlocks in the controll to DefaultFont.
            tb2003Cmd.FontSource = FontManager.FontSource;
            tb2010Cmd.FontSource = FontManager.FontSource;
            //Set the FontSoruce for the AppTitltext.
            tbAppTitle.FontSource = FontManager.FontSource;
            //Set the FontSoruce for the BreadCrumbTitle textblock and PathText textblock.
            BreadCrumbTitle.FontSource = FontManager.FontSource;
            PathText.FontSource = FontManager.FontSource;

            //Set the application title to the Top line.
            string appTitle = TransitionCommon.LibraryStringManager.GetStringByName("AppTitleTxt");
            // Example: "A®B" splits into "A" and "B", and the loop rebuilds it as Run "A", a
            // 9-point Run "®", then Run "B". With no '®' the split gives one part and the plain
            // text is used instead.
            string[] parts = appTitle.Split('®');
            if (parts.Count() > 1)
            {
                this.tbAppTitle.Inlines.Clear();
                for (int i = 0; i < parts.Count(); i++)
                {
                    Run r = new Run();
                    r.Text = parts[i];
                    this.tbAppTitle.Inlines.Add(r);
                    // The mark is inserted only between parts, never after the last one, which
                    // restores it exactly where Split removed it.
                    if (i < (parts.Count() - 1))
                    {
                        Run rr = new Run();
                        rr.Text = "®";
                        rr.FontSize = 9;
                        this.tbAppTitle.Inlines.Add(rr);
                    }
                }
            }
            else
                this.tbAppTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName("AppTitleTxt");

            //Set the Install/Uninstall button Text based on the install state.
            TextBlock tbInstallToolTipTxt = new TextBlock();
            tbInstallToolTipTxt.TextWrapping = TextWrapping.Wrap;
            tbInstallToolTipTxt.FontSource = FontManager.FontSource;
            tbInstallToolTipTxt.FontFamily = FontManager.FontFamily;
            // When installed, the button offers uninstalling, and the Close button is hidden while
            // running out of browser.
            if (Application.Current.InstallState == InstallState.Installed)
            {
                tbInstallToolTipTxt.Text = TransitionCommon.LibraryStringManager.GetStringByName("UninstallTxt");
                if (tbInstallToolTipTxt.ActualWidth > 650)
                    tbInstallToolTipTxt.Width = 650;
                btnInstall.Content = TransitionCommon.LibraryStringManager.GetStringByName("UninstallBtnTxt");
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    btnClose.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                btnInstall.Content = TransitionCommon.LibraryStringManager.GetStringByName("btnInstallTxt");
                tbInstallToolTipTxt.Text = TransitionCommon.LibraryStringManager.GetStringByName("btnInstallToolTip");
            }
            btnInstallToolTip.Content = tbInstallToolTipTxt;
            // Starts with the ribbon's first tab selected, the same state
            // BackstageCtrl_OnAnimatedOut restores.
            this.RibbonCtrl2010.RibbonCtrl2010.RibbonCtrl.SelectedTabIndex = 0;
            //Infusion 2010 Control End
        }

        /// <summary>
        /// Handles passive view clicks and the mouse-up case. It clears the path text, then
        /// disables and stops the choose-another-command visual that seq_PropertyChanged turns on.
        /// Running animations, sequence state and child windows are cleared before the flip. Both
        /// arguments are ignored.
        /// </summary>
        private void ViewPassive_Click(string senderName, string pathText)
        {
            this.PathText.Text = string.Empty;
			this.vis_chooseanothercommand.IsHitTestVisible = false;
            this.stb_showVis.Stop();
            this.ClearAnimations();
            this.SequenceCleanup();
            this.HideAllChildWindows();
            this.FlipIt(PlaneProjection.RotationYProperty);
        }

        /// <summary>
        /// Shows the chosen command and plays its sequence. tb2010Cmd gets either the given path
        /// text or a copy of the runs PathText holds from ViewInteractiveItem_MouseOver, so a click
        /// with no path text reuses the hover text.
        /// </summary>
        private void ViewInteractiveItem_Click(string senderName, string pathText)
        {
            this.tb2010Cmd.Inlines.Clear();
            this.tb2003Cmd.Inlines.Clear();

            if (string.IsNullOrEmpty(pathText))
            {
                // The text is copied into new Runs because PathText's own runs are replaced a few
                // lines below when PathText.Text is set.
                foreach (Run r in this.PathText.Inlines)
                {
                    Run rrun = new Run();
                    rrun.Text = r.Text;
                    this.tb2010Cmd.Inlines.Add(rrun);
                }
            }
            else
            {
                Run rrun = new Run();
                rrun.Text = pathText;
                this.tb2010Cmd.Inlines.Add(rrun);
            }

            runName = senderName;
            TransitionCommon.TransitionSequence seq = this.GetSequence(runName);
            // When this sequence raises PropertyChanged, seq_PropertyChanged enables and plays the
            // choose-another-command visual.
            seq.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(seq_PropertyChanged);
            //To get Sequence name
            this.PathText.Text = seq.MenuItemText;
            Run r1 = new Run();
            r1.Text = seq.MenuItemText;
            this.tb2003Cmd.Inlines.Add(r1);

            // A sequence with no items gets one passive "TaskTab" item, so seq.Items[0] below
            // always exists.
            if (seq.Items.Count == 0)
            {
                TransitionCommon.TransitionSequenceItem pSeq = new TransitionCommon.TransitionSequenceItem();
                pSeq.CommandType = TransitionCommon.TransitionCommandType.Passive;
                pSeq.Name = "TaskTab";
                seq.Items.Add(pSeq);
            }
            // If the first item names an interactive view, the sequence runs at once on the
            // current side. Otherwise child windows are hidden and FlipIt turns the other control
            // to the front. When that flip is toward the ribbon, FrontSideFlipDone runs the
            // runName sequence once it ends.
            if (this.GetElement(seq.Items[0].Name) is TransitionCommon.ITransitionViewInteractive)
            {
                this.RunSequence(seq);
            }
            else
            {
                this.HideAllChildWindows();
                this.FlipIt(PlaneProjection.RotationYProperty);
            }
        }

        /// <summary>
        /// Builds PathText from tooltip text in which pairs of "/b" mark bold spans; i is the start
        /// of pending plain text and j the search position. Example "Home/bPaste/b tab": "Home" is
        /// added plain, "Paste" bold, j ends at 13, and the tail " tab" is added plain after the
        /// loop.
        /// </summary>
        private void ViewInteractiveItem_MouseOver(string toolTip)
        {
            // Only tb2010Cmd is cleared here; runs are appended to PathText, which
            // ViewInteractiveItem_MouseOff empties.
            this.tb2010Cmd.Inlines.Clear();
            int j = 0;
            int i = 0;
            while (toolTip.IndexOf("/b", j) != -1)
            {
                if (toolTip.IndexOf("/b", j) != -1)
                {
                    j = toolTip.IndexOf("/b", j);
                    // Skips an empty plain Run when a marker starts the string or directly follows
                    // a closing marker.
                    if (i != j)
                    {
                        Run rr = new Run();
                        rr.Text = toolTip.Substring(i, j - i);
                        this.PathText.Inlines.Add(rr);
                    }
                    i = j + 2;
                    j = toolTip.IndexOf("/b", i);
                    // For an opening "/b" with no closing one, j is set back to i and the loop
                    // ends, so the rest is added as plain text below; for example, "a/bb" gives
                    // "a" then "b".
                    if (j != -1)
                    {
                        Run rr = new Run();
                        rr.Text = toolTip.Substring(i, j - i);
                        rr.FontWeight = FontWeights.Bold;
                        this.PathText.Inlines.Add(rr);
                        j = j + 2;
                        i = j;
                    }
                    else
                        j = i;
                }
            }
            // Adds the tail after the last marker; a tooltip without markers leaves j at 0 and is
            // added whole, and an empty one adds nothing.
            if (j != toolTip.Length)
            {
                Run rr1 = new Run();
                rr1.Text = toolTip.Substring(j);
                this.PathText.Inlines.Add(rr1);
            }
        }

        private void ViewInteractiveItem_MouseOff(string toolTip)
        {
            // backSideEle is MenuCtrl after a flip to the ribbon, and then the path text is kept;
            // in every other case, including before any flip when it is null, it is cleared.
            if (this.backSideEle != this.MenuCtrl)
                this.PathText.Inlines.Clear();
        }

        /// <summary>
        /// Subscribed to the sequence started in ViewInteractiveItem_Click; turns on the
        /// choose-another-command visual that ViewPassive_Click turns off.
        /// </summary>
        void seq_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.vis_chooseanothercommand.IsHitTestVisible = true;
            this.stb_showVis.Begin();
        }

        /// <summary>
        /// Direction comes from the ribbon's opacity: at 0 the ribbon becomes the destination and
        /// MenuCtrl the turned-away side, otherwise the reverse. The flag passed to RenderElement
        /// is true exactly for the ribbon's side in both branches.
        /// </summary>
        private void FlipIt(Object prop)
        {
            double dFTmp = 0;
            double dBTmp = 0;

            double dF = 0;
            double dB = 0;

            bool bF = false;
            bool bB = false;

            if (this.RibbonCtrl2010.Opacity == 0)
            {
                this.frontSideEle = this.RibbonCtrl2010;
                this.backSideEle = this.MenuCtrl;

                // Flipping to the ribbon, FlipElement gets -180 and 0 with 0 and 1 for frontSide,
                // and 0 and 180 with 1 and 0 for backSide. The other branch passes 180 and -180
                // instead, so the two directions differ only in sign.
                dB = -180;
                dF = 180;
                this.runSequenceOnFinish = true;
                bF = true;
                this.BreadCrumbTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName(PathText2003);
            }
            else
            {
                this.frontSideEle = this.MenuCtrl;
                this.backSideEle = this.RibbonCtrl2010;

                dFTmp = 0;
                dB = 180;
                dF = -180;

                dBTmp = 0;
                this.runSequenceOnFinish = false;
                bB = true;
                this.BreadCrumbTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName(PathText2010);
            }

            // Each image is placed at the Canvas position of the control it belongs to, so it
            // overlays that control.
            Canvas.SetLeft(this.frontSide, Canvas.GetLeft(this.frontSideEle));
            Canvas.SetTop(this.frontSide, Canvas.GetTop(this.frontSideEle));
            Canvas.SetLeft(this.backSide, Canvas.GetLeft(this.backSideEle));
            Canvas.SetTop(this.backSide, Canvas.GetTop(this.backSideEle));

            this.backSide.Visibility = Visibility.Visible;
            this.frontSide.Visibility = Visibility.Visible;

            this.RenderElement(this.frontSideEle, this.frontSide, bF);
            this.RenderElement(this.backSideEle, this.backSide, bB);

            // Both real controls are made unhittable and transparent for the flip, so only the
            // images are seen. FrontSideFlipDone makes the destination opaque again and passes it
            // to ActivateView; the other control stays at opacity 0.
            this.backSideEle.IsHitTestVisible = false;
            this.frontSideEle.IsHitTestVisible = false;

            // frontSide starts transparent and backSide opaque, matching the first opacity value
            // each FlipElement call receives.
            this.frontSide.Opacity = 0;
            this.backSide.Opacity = 1;

            this.frontSideEle.Opacity = 0;
            this.backSideEle.Opacity = 0;

            // Both animations start together, and each reports to its own done handler.
            TransitionCommon.AnimationUtil.FlipElement(this.frontSide, prop, dB, dFTmp, 0, 1, this.FrontSideFlipDone);
            TransitionCommon.AnimationUtil.FlipElement(this.backSide, prop, dBTmp, dF, 1, 0, this.BackSideFlipDone);

        }

        /// <summary>
        /// The destination side has finished. It shows the real control and collapses its image,
        /// then either runs the runName sequence (flip to the ribbon) or clicks MenuCtrl (flip to
        /// the menu).
        /// </summary>
        private void FrontSideFlipDone(object sender, EventArgs e)
        {
            this.frontSideEle.Opacity = 1;
            this.ActivateView(this.frontSideEle);

            this.frontSide.Visibility = Visibility.Collapsed;

            if (this.runSequenceOnFinish)
            {
                TransitionCommon.TransitionSequence seq = this.GetSequence(this.runName);
                this.RunSequence(seq);
            }
            else
            {
                this.MenuCtrl.ClickMe();
            }
        }

        /// <summary>
        /// The turned-away side has finished: its real control keeps the opacity 0 set in FlipIt,
        /// and its image is collapsed.
        /// </summary>
        private void BackSideFlipDone(object sender, EventArgs e)
        {
          
            this.backSideEle.Opacity = 0;
            this.backSide.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This event handler is invoked whenever user clicks the Close button.
        /// Invokes the Function to browser's JavaScript Named "CloseWindow".
        /// </summary>
        /// <param name="sender">Object invoking the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Calls a JavaScript function named CloseWindow on the hosting page's window through
            // the HTML bridge.
            HtmlPage.Window.Invoke("CloseWindow");
        }

        /// <summary>
        /// This event handler is invoked whenever user clicks the Install/Uninstall button.
        /// Installs the application out of browser, or alerts the user when it is
        /// already running out of browser.
        /// </summary>
        /// <param name="sender">Object invoking the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // Running out of browser is raised as an InvalidOperationException, so it shows the
            // same "IsInstalled" message as an InvalidOperationException from Install. Any other
            // failure shows the "NoDetach" text plus the exception message, and the specific catch
            // must stay ahead of the general one.
            try
            {
                //Install if not running Installed, alert if running installed.
                if (Application.Current.IsRunningOutOfBrowser)
                    throw new InvalidOperationException(TransitionCommon.LibraryStringManager.GetStringByName("IsInstalled"));
                Application.Current.Install();
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(TransitionCommon.LibraryStringManager.GetStringByName("IsInstalled"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(TransitionCommon.LibraryStringManager.GetStringByName("NoDetach") + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Invokes the Ribbon click method and shows back the Ribbon.
        /// </summary>
        /// <param name="sender">Object invoking the method.</param>
        /// <param name="e">Event Arguments.</param>
        private void buttonBack_Click(object sender,RoutedEventArgs e)
        {
            // Hands the back action to the ribbon control's ClickMe.
            RibbonCtrl2010.ClickMe();
        }
    }
}
