/*
 * Shows the Word 2010 backstage "new" page. Localizing sets the template title text and loads the
 * backstage ribbon definition from the resource archive. A click on the overlay rectangle reaches
 * ClickMe only after SetClickEvent has attached the handler.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using System.Windows.Interop;
using System.Windows.Browser;
using Infusion.Silverlight.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageNew : TransitionCommon.Office2010ControlBase
    {
        public Word2010BackstageNew()
        {
            InitializeComponent();
            CreateButton.HasHardBorder = true;
        }

        private void Word2010BackstageNew_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
        }

        public override void Localize(string lang)
        {
            Infusion.Silverlight.Controls.FontManager.SetTextBlockFonts(TemplateTitle);
            TemplateTitle.Text = TransitionCommon.LibraryStringManager.GetStringByName("TemplateTitle");
            
            string uri = TransitionCommon.ConfigManager.GetXMLURI("2010RibbonBackstageNew");
            System.Windows.Resources.StreamResourceInfo info = Application.GetResourceStream(TransitionCommon.ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            // The stream comes from the archive that ConfigManager points to, and
            // ApplyRibbonMetaData runs only after base.Localize has read it.
            base.Localize(info.Stream);
            ApplyRibbonMetaData();
        }

        #region Methods and Events

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public void SetClickEvent()
        {
            // The constructor does not attach this handler, and each call adds another one, so
            // calling this twice makes a single click run ClickMe twice.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }

        #endregion Methods and Events
    }
}
