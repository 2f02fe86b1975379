/*
 * Word 2010 backstage help panel. Localize needs the resource package already loaded: it sets the
 * two titles' font, reads the panel's label XML from the package and writes each label onto its
 * named element. SetClickEvent makes a click on ClickRect raise the base Click.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageHelp : Office2010ControlBase
    {
        public Word2010BackstageHelp()
        {
            InitializeComponent();
        }
        public override void Localize(string lang)
        {
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(HelpTitle);
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(HelpToolsTitle);

            string uri = ConfigManager.GetXMLURI("2010RibbonBackstageHelp");
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            base.Localize(info.Stream);
            // Runs after base.Localize, which fills the label list that this step writes out.
            base.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
