/*
 * Builds the Word 2003 toolbars out of the resource package's XML. A plain toolbar turns each Item
 * into a button. The menu bar turns each Menu into a header button plus a hidden drop-down of item
 * buttons, and a header click shows its drop-down alone or hides it again. Command buttons are
 * collected in Items for the view to hook. A drop-down with no parent yet is handed out through
 * DropDownOpened to be placed.
 */
namespace TransitionCommon
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Xml.Linq;

    /// <summary>
    /// A Word 2003 toolbar: a row of buttons built from XML/name.xml (Item: Name, Text, ToolTip).
    /// </summary>
    public class Office2003ButtonMenuToolbar : StackPanel
    {
        public Office2003ButtonMenuToolbar()
        {
            this.Orientation = Orientation.Horizontal;
            this.Items = new List<ButtonBase>();
        }

        /// <summary>
        /// The commands, each with the Word 2010 place as its ToolTip.
        /// </summary>
        public List<ButtonBase> Items { get; private set; }

        public bool BackgroundOff { get; set; }

        protected string ToolbarName { get; private set; }

        /// <summary>
        /// Init must come before Load, which reads XML/name.xml for the name kept here.
        /// </summary>
        public void Init(string name, string culture)
        {
            this.ToolbarName = name;
        }

        public virtual void Load()
        {
            // Nothing is cleared first, so a second Load appends another full set of buttons and
            // Items.
            foreach (XElement item in ConfigManager.ReadXML(this.ToolbarName).Elements("Item"))
            {
                this.Children.Add(this.CreateItem(item));
            }
        }

        /// <summary>
        /// Each button built here is also added to Items, which the view hooks. In the menu bar
        /// these are the drop-down entries, not the headers.
        /// </summary>
        protected Button CreateItem(XElement item)
        {
            Button button = new Button();
            button.Name = (string)item.Attribute("Name");
            button.Content = (string)item.Attribute("Text");
            ToolTipService.SetToolTip(button, (string)item.Attribute("ToolTip"));
            this.Items.Add(button);
            return button;
        }
    }

    /// <summary>
    /// The Word 2003 menu bar: a click on a menu drops down its items (Menu: Name, Text, with Items).
    /// </summary>
    public class Office2003RootMenuToolBar : Office2003ButtonMenuToolbar
    {
        private readonly List<StackPanel> dropDowns = new List<StackPanel>();

        /// <summary>
        /// A drop-down menu opens for the first time and is to be placed at the point.
        /// </summary>
        public event Action<FrameworkElement, Point> DropDownOpened;

        public override void Load()
        {
            foreach (XElement menu in ConfigManager.ReadXML(this.ToolbarName).Elements("Menu"))
            {
                StackPanel dropDown = new StackPanel();
                dropDown.Visibility = Visibility.Collapsed;
                foreach (XElement item in menu.Elements("Item"))
                {
                    Button button = this.CreateItem(item);
                    // Choosing an entry closes every drop-down. The click still reaches the
                    // handlers that the view adds.
                    button.Click += (sender, e) => this.CloseMenus();
                    dropDown.Children.Add(button);
                }

                Button header = new Button();
                header.Name = (string)menu.Attribute("Name");
                header.Content = (string)menu.Attribute("Text");
                // The point is computed before this drop-down is added. The first menu gets (0,
                // 22), the second (60, 22) and the third (120, 22).
                Point point = new Point(60 * this.dropDowns.Count, 22);
                header.Click += (sender, e) => this.Open(dropDown, point);
                this.dropDowns.Add(dropDown);
                this.Children.Add(header);
            }
        }

        private void Open(StackPanel dropDown, Point point)
        {
            // This is read before CloseMenus hides all drop-downs. A click on an open menu's
            // header therefore closes it, and a click on a closed one opens it alone.
            bool closed = dropDown.Visibility == Visibility.Collapsed;
            this.CloseMenus();
            // The event is raised only while the drop-down has no parent. Once a handler puts it
            // into the tree, the event is not raised again for it.
            if (dropDown.Parent == null && this.DropDownOpened != null)
            {
                this.DropDownOpened(dropDown, point);
            }

            dropDown.Visibility = closed ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CloseMenus()
        {
            foreach (StackPanel dropDown in this.dropDowns)
            {
                dropDown.Visibility = Visibility.Collapsed;
            }
        }
    }
}
