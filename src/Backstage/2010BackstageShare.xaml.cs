/*
 * Backstage "Share" pane built on Office2010ControlBase. Localize sets the save and file-type
 * titles, then loads the pane's XML from ConfigManager.ResourceZIP and applies ribbon metadata.
 * SetClickEvent must be called before clicks on ClickRect reach ClickMe.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageShare : Office2010ControlBase
    {
        public Word2010BackstageShare()
        {
            InitializeComponent();
        }
        public override void Localize(string lang)
        {
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(SaveTitle);
            SaveTitle.Text = LibraryStringManager.GetStringByName("SaveTitle");

            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(FileTypeTitle);
            FileTypeTitle.Text = LibraryStringManager.GetStringByName("FileTypeTitle");
            
            // The pane's XML is opened inside ResourceZIP at the URI ConfigManager gives for this
            // key.
            string uri = ConfigManager.GetXMLURI("2010RibbonBackstageShare");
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
            // Handlers accumulate, so each extra call adds another ClickMe per click.
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
