/*
 * Backstage "Print" pane built on Office2010ControlBase, with ButtonPrint given a hard border and
 * the button-menu style. Localize sets fonts and localized text for the titles and the "to" labels
 * of the date and page ranges. It then loads the pane's XML from ConfigManager.ResourceZIP into
 * the base class and applies ribbon metadata. Clicks on ClickRect call ClickMe once SetClickEvent
 * has been called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class Word2010BackstagePrint : Office2010ControlBase
    {
        public Word2010BackstagePrint()
        {
            this.InitializeComponent();
            ButtonPrint.HasHardBorder = true;
            ButtonPrint.ButtonMenuStyle = Infusion.Silverlight.Controls.Ribbon.ButtonMenuStyle.ButtonMenuButton;
        }
        private void Word2010BackstagePrint_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
        }

        public override void Localize(string lang)
        {
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(PrintTitle);
            PrintTitle.Text = LibraryStringManager.GetStringByName("PrintTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(CopiesTitle);
            CopiesTitle.Text = LibraryStringManager.GetStringByName("CopiesTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(PrinterTitle);
            PrinterTitle.Text = LibraryStringManager.GetStringByName("PrinterTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(PropertiesTitle);
            PropertiesTitle.Text = LibraryStringManager.GetStringByName("PropertiesTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(DatesTo);
            DatesTo.Text = LibraryStringManager.GetStringByName("DatesTo");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(PagesTo);
            PagesTo.Text = LibraryStringManager.GetStringByName("PagesTo");

            // The XML is opened inside ResourceZIP at the URI ConfigManager returns for this key;
            // base.Localize reads it before ApplyRibbonMetaData uses it.
            string uri = ConfigManager.GetXMLURI("2010RibbonBackstagePrint");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            base.Localize(info.Stream);
            base.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public void SetClickEvent()
        {
            // Handlers accumulate, so repeated calls make one click run ClickMe several times.
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
