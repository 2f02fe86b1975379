/*
 * Sets up a backstage e-mail sharing panel. The constructor makes ButtonSendAsAttachment a
 * bordered, menu-only button, and the Loaded handler makes the control visible. Localize fills
 * three TextBlocks from LibraryStringManager before passing an XML resource stream to the base
 * class and calling ApplyRibbonMetaData. ClickMe is reached from ClickRect only after
 * SetClickEvent attaches the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.IO;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageShareEMail : Office2010ControlBase
    {
        public Word2010BackstageShareEMail()
        {
            // Required to initialize variables
            InitializeComponent();
            // These settings must follow InitializeComponent, which creates the
            // ButtonSendAsAttachment element; before it the field is null.
            this.ButtonSendAsAttachment.HasHardBorder = true;
            this.ButtonSendAsAttachment.ButtonMenuStyle = ButtonMenuStyle.OnlyMenu;
        }

        /// <summary>
        /// Show the control when loaded
        /// </summary>
        private void Word2010BackstageShareEMail_Loaded(object sender, RoutedEventArgs e)
        {
             this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Localization method
        /// </summary>
        /// <param name="lang">Language prefix</param>
        public override void Localize(string lang)
        {
            // The TextBlocks declared in XAML are styled and relabelled in place, so unlike a
            // per-button caption no new elements are created.
            FontManager.SetTextBlockFonts(this.EMailTitle);
            this.EMailTitle.Text = LibraryStringManager.GetStringByName("EMailTitle");

            FontManager.SetTextBlockFonts(this.AsAttachmentText1);
            this.AsAttachmentText1.Text = LibraryStringManager.GetStringByName("AsAttachmentText1");

            FontManager.SetTextBlockFonts(this.AsAttachmentText2);
            this.AsAttachmentText2.Text = LibraryStringManager.GetStringByName("AsAttachmentText2");

            //Loading the appropriate XML file
            string myXmlString = ConfigManager.GetXMLURI("2010RibbonBackstageShareEMail");
            Uri xmlToUse = new Uri(myXmlString, UriKind.Relative);
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, xmlToUse);

            base.Localize(info.Stream);
            ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        /// <summary>
        /// Repeated calls stack handlers, so each extra call makes one click run ClickMe one more
        /// time.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
