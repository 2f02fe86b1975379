/*
 * Backstage "Info" pane built on Office2010ControlBase. The constructor styles the button
 * organizer and makes the pane visible once it loads. Localize fills the title and organizer texts
 * from LibraryStringManager, then reads the pane's XML from ConfigManager.ResourceZIP and hands it
 * to the base class before applying ribbon metadata. Clicks on ClickRect call ClickMe only after
 * SetClickEvent has been called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo : Office2010ControlBase
    {
        public Word2010BackstageInfo()
        {
            InitializeComponent();
            ButtonOrganizer.HasHardBorder = true;
            ButtonOrganizer.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.ButtonMenuButton;
            this.Loaded += new RoutedEventHandler(Word2010BackstageInfo_Loaded);
            this.OnAnimatedOut += new EventHandler(Word2010BackstageInfo_OnAnimatedOut);
        }

        void Word2010BackstageInfo_OnAnimatedOut(object sender, EventArgs e)
        {
        }

        private void Word2010BackstageInfo_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
        }

        private void ButtonVersions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
        }


        private void ButtonCheckForIssues_ButtonClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void ButtonPermissions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
        }


        private void ShowMenu(FrameworkElement ele, Infusion.Silverlight.Controls.Menu.Menu menu)
        {
            // Places the menu at x 0, just below the element: its top relative to MenuStackPanel
            // plus its height plus 5; an element with top 40 and height 30 gives y 75.
            menu.Show(false, new Point(0, ((ele.TransformToVisual(MenuStackPanel).Transform(new Point()).Y) + ele.ActualHeight + 5)  ));
        }


        public override void Localize(string lang)
        {
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(InfoTitle);
            InfoTitle.Text = LibraryStringManager.GetStringByName("InfoTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(InfoOrganizerTitle);
            InfoOrganizerTitle.Text = LibraryStringManager.GetStringByName("InfoOrganizerTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(InfoOrganizerText);
            InfoOrganizerText.Text = LibraryStringManager.GetStringByName("InfoOrganizerText");

            // The XML key selects this pane's description inside the ZIP; base.Localize must read
            // it before ApplyRibbonMetaData applies it.
            string uri = ConfigManager.GetXMLURI("2010RibbonBackstageInfo");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            base.Localize(info.Stream);
            base.ApplyRibbonMetaData();
        }

        private void MenuRestrictPermissionsByPeople_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public void SetClickEvent()
        {
            // Each call adds another handler, so calling this twice makes one click run ClickMe
            // twice.
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
