/*
 * Base of the Word 2003 view, which turns the events of toolbar buttons into the view's own
 * events. AddToolBarClickHandling subscribes to each button in a toolbar's Items and re-raises the
 * events: a click raises Click with the button's Name, and entering or leaving a button raises
 * MouseOver or MouseOff with its ToolTip. For the menu bar it also routes DropDownOpened to the
 * subclass's AddChildWindow, so the subclass places each drop-down. RemoveToolBarClickHandling
 * undoes this.
 */
namespace TransitionCommon
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// The Word 2003 view: hovering a command of its toolbars tells where it lives in Word 2010, clicking it shows the way there.
    /// </summary>
    public abstract class Office2003ControlBase : UserControl, ITransitionView, ITransitionViewInteractive
    {
        public event ClickEventHandler Click;

        public event ToolTipHandler MouseOver;

        public event ToolTipHandler MouseOff;

        public abstract void Localize(string culture);

        public virtual DependencyObject FindItem(string findName)
        {
            return this.FindName(findName) as DependencyObject;
        }

        /// <summary>
        /// Places a window that opens over the view, such as a drop-down menu.
        /// </summary>
        public abstract void AddChildWindow(FrameworkElement ele, Point point);

        /// <summary>
        /// Call this after the toolbar's Load, because only buttons already in Items get handlers.
        /// Menu headers are not in Items, so their clicks are not re-raised. Calling this twice for
        /// one toolbar makes each event fire twice.
        /// </summary>
        public void AddToolBarClickHandling(Office2003ButtonMenuToolbar toolbar)
        {
            if (toolbar is Office2003RootMenuToolBar)
            {
                ((Office2003RootMenuToolBar)toolbar).DropDownOpened += this.AddChildWindow;
            }

            foreach (ButtonBase item in toolbar.Items)
            {
                item.Click += this.Item_Click;
                item.MouseEnter += this.Item_MouseEnter;
                item.MouseLeave += this.Item_MouseLeave;
            }
        }

        /// <summary>
        /// Each call removes one subscription of each handler that AddToolBarClickHandling added.
        /// </summary>
        public void RemoveToolBarClickHandling(Office2003ButtonMenuToolbar toolbar)
        {
            if (toolbar is Office2003RootMenuToolBar)
            {
                ((Office2003RootMenuToolBar)toolbar).DropDownOpened -= this.AddChildWindow;
            }

            foreach (ButtonBase item in toolbar.Items)
            {
                item.Click -= this.Item_Click;
                item.MouseEnter -= this.Item_MouseEnter;
                item.MouseLeave -= this.Item_MouseLeave;
            }
        }

        private void Item_Click(object sender, RoutedEventArgs e)
        {
            if (this.Click != null)
            {
                // Only the clicked button's Name is passed on, and the path text is always empty.
                this.Click(((FrameworkElement)sender).Name, string.Empty);
            }
        }

        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.MouseOver != null)
            {
                // Passes the ToolTip that CreateItem set from the item's XML. It is null when that
                // Item has no ToolTip attribute.
                this.MouseOver((string)ToolTipService.GetToolTip((DependencyObject)sender));
            }
        }

        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.MouseOff != null)
            {
                this.MouseOff((string)ToolTipService.GetToolTip((DependencyObject)sender));
            }
        }
    }
}
