namespace TransitionCommon
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    /// <summary>
    /// A Word 2010 view: its labels come from its XML, and it animates in and out.
    /// </summary>
    public abstract class Office2010ControlBase : UserControl, ITransitionView, ITransitionViewPassive
    {
        private List<XElement> items = new List<XElement>();

        public event ClickEventHandler Click;

        public event EventHandler OnAnimatedIn;

        public event EventHandler OnAnimatedOut;

        public abstract void Localize(string lang);

        /// <summary>
        /// Reads the view's XML: an Item with Name and Text for each label.
        /// </summary>
        /// <param name="stream">The view's XML.</param>
        public void Localize(Stream stream)
        {
            this.items = XDocument.Load(stream).Root.Elements("Item").ToList();
        }

        /// <summary>
        /// Puts each label's Text on the element of its Name.
        /// </summary>
        public void ApplyRibbonMetaData()
        {
            foreach (XElement item in this.items)
            {
                DependencyObject element = this.FindItem((string)item.Attribute("Name"));
                string text = (string)item.Attribute("Text");
                if (element is TextBlock)
                {
                    ((TextBlock)element).Text = text;
                }
                else if (element is ContentControl)
                {
                    ((ContentControl)element).Content = text;
                }
            }
        }

        public virtual DependencyObject FindItem(string findName)
        {
            return this.FindName(findName) as DependencyObject;
        }

        public void ClickMe()
        {
            if (this.Click != null)
            {
                this.Click(this.Name, string.Empty);
            }
        }

        public void AnimateIn()
        {
            this.IsHitTestVisible = true;
            AnimationUtil.BlurFadeElement(this, false, 300, (sender, e) => this.OnAnimatedIn?.Invoke(this, EventArgs.Empty));
        }

        public void AnimateOut()
        {
            this.IsHitTestVisible = false;
            AnimationUtil.BlurFadeElement(this, true, 300, (sender, e) => this.OnAnimatedOut?.Invoke(this, EventArgs.Empty));
        }
    }
}
