/*
 * Hosts a Word 2010 ribbon view that starts fully transparent, looks up named items in the base
 * class before searching its ribbon, and reloads the ribbon definition from the packaged resource
 * archive when localized.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace WordTransitionHelper
{
    public partial class Word2010Control : TransitionCommon.Office2010ControlBase
    {
        public bool IsRibbonHitTestVisible = false;

        public Word2010Control()
        {
            InitializeComponent();
            this.Opacity = 0.0d;
        }

        private void ClickRect_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            DependencyObject result = base.FindItem(findName);
            if (result != null) return result;
            // Items the base lookup misses are searched in the ribbon control; if both lookups
            // return null, the caller gets null.
            return RibbonCtrl2010.FindObject(findName);
        }

        public override void Localize(string lang)
        {
            string uri = TransitionCommon.ConfigManager.GetXMLURI("2010Ribbon");
            System.Windows.Resources.StreamResourceInfo info = Application.GetResourceStream(TransitionCommon.ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            base.Localize(info.Stream);
            // This is set after base.Localize, so the ribbon's input handling follows
            // IsRibbonHitTestVisible, which is false unless a caller sets it before localizing.
            RibbonCtrl2010.IsHitTestVisible = this.IsRibbonHitTestVisible;
            ApplyRibbonMetaData();
        }
    }
}
