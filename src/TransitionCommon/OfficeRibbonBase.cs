namespace TransitionCommon
{
    using System.Windows;
    using System.Windows.Controls;
    using Infusion.Silverlight.Controls.Ribbon;

    /// <summary>
    /// A view holding a ribbon.
    /// </summary>
    public class OfficeRibbonBase : UserControl
    {
        public Ribbon RibbonControl { get; set; }

        /// <summary>
        /// Finds a named element of this control, which FindName on the control around it does not look into.
        /// </summary>
        public DependencyObject FindObject(string name)
        {
            return this.FindName(name) as DependencyObject;
        }
    }

    public class NavButton : Button
    {
    }

    public class NavHyperlink : HyperlinkButton
    {
    }
}
