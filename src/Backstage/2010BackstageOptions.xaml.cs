/*
 * Localizes a backstage options panel and routes clicks on it to ClickMe. Localize gives seven
 * buttons new, font-styled TextBlock captions read from LibraryStringManager. It then passes an
 * XML resource stream from ConfigManager.ResourceZIP to the base class Localize and calls
 * ApplyRibbonMetaData. ClickRect clicks reach ClickMe only after SetClickEvent has attached the
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Resources;
using System.IO;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageOptions : Office2010ControlBase
    {
        public Word2010BackstageOptions()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// Localization method
        /// </summary>
        /// <param name="lang">Language prefix</param>
        public override void Localize(string lang)
        {
            //Loading the appropriate XML file
            string myXmlString = ConfigManager.GetXMLURI("2010RibbonBackstageOptions");
            // The configured path must be relative, since an absolute string makes this Uri
            // constructor throw. GetResourceStream looks it up inside ConfigManager.ResourceZIP
            // and returns null when that entry is absent.
            Uri xmlToUse = new Uri(myXmlString, UriKind.Relative);
            StreamResourceInfo info = Application.GetResourceStream(ConfigManager.ResourceZIP, xmlToUse);

            //Localizing all strings
            TextBlock tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("AddButton");
            this.AddButton.Content = tempTextBlock;

            // Each button needs its own TextBlock: an element can have only one parent, so
            // assigning the previous one as a second button's Content would throw.
            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("RemoveButton");
            this.RemoveButton.Content = tempTextBlock;

            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("ButtonNewTab");
            this.ButtonNewTab.Content = tempTextBlock;

            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("ButtonNewGroup");
            this.ButtonNewGroup.Content = tempTextBlock;

            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("ButtonRename");
            this.ButtonRename.Content = tempTextBlock;

            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("ButtonReset");
            this.ButtonReset.Content = tempTextBlock;

            tempTextBlock = new TextBlock();
            FontManager.SetTextBlockFonts(tempTextBlock);
            tempTextBlock.Text = LibraryStringManager.GetStringByName("ImportExport");
            this.ImportExport.Content = tempTextBlock;

            tempTextBlock = null;

            // The button captions come from LibraryStringManager, while the base class receives
            // the XML stream itself; ApplyRibbonMetaData runs only after that base call.
            base.Localize(info.Stream);
            ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        /// <summary>
        /// Each call adds another handler, so calling this twice makes one click run ClickMe twice.
        /// Until it is called, clicks on ClickRect are not handled here.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
