// Stand-in for Infusion's Silverlight control library: the members that the project calls, on the Silverlight stand-in; no drawing.
namespace Infusion.Silverlight.Controls
{
    using System.Windows.Controls;
    using System.Windows.Media;

    public static class FontManager
    {
        public static FontSource FontSource { get; set; }

        public static FontFamily FontFamily { get; set; }

        public static void SetTextBlockFonts(TextBlock textBlock)
        {
            textBlock.FontSource = FontSource;
            textBlock.FontFamily = FontFamily;
        }
    }
}

namespace Infusion.Silverlight.Controls.Ribbon
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public enum ButtonMenuStyle { OnlyMenu, ButtonMenuButton }

    /// <summary>Tabs as children; only the selected tab's groups are shown.</summary>
    public class Ribbon : Panel
    {
        private int selectedTabIndex;

        public int SelectedTabIndex
        {
            get
            {
                return this.selectedTabIndex;
            }

            set
            {
                this.selectedTabIndex = value;
                for (int i = 0; i < this.Children.Count; i++)
                {
                    foreach (UIElement group in ((RibbonTab)this.Children[i]).Children)
                    {
                        group.Visibility = i == value ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>While true the ribbon takes no mouse input.</summary>
        public bool StopMouseEvents
        {
            get { return !this.IsHitTestVisible; }
            set { this.IsHitTestVisible = !value; }
        }
    }

    /// <summary>The label is its Content; its groups are its Children.</summary>
    public class RibbonTab : ContentControl
    {
        public RibbonTab()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        internal override IEnumerable<UIElement> Kids => base.Kids.Concat(this.Children);
    }

    public class RibbonGroup : StackPanel
    {
    }

    public class RibbonButton : Button
    {
        public bool HasHardBorder { get; set; }

        public ButtonMenuStyle ButtonMenuStyle { get; set; }
    }
}

namespace Infusion.Silverlight.Controls.Menu
{
    using System.Windows;
    using System.Windows.Controls;

    public class MenuItem : Button
    {
    }

    public class Menu : StackPanel
    {
        /// <summary>Shows the menu at the point.</summary>
        public void Show(bool animate, Point point)
        {
            Canvas.SetLeft(this, point.X);
            Canvas.SetTop(this, point.Y);
            this.Visibility = Visibility.Visible;
        }
    }
}

namespace Infusion.Silverlight.Controls.Input
{
    using System.Windows.Controls;

    public class DropDownList : ContentControl
    {
    }

    public class NumericUpDown : ContentControl
    {
    }
}
