/*
 * Builds the Word 2003 menu and toolbar view. Each time it is localized, it replaces the root menu
 * bar and three button toolbars with new instances loaded for the requested culture, placed at the
 * margins recorded in the constructor. For each replacement, it detaches click handling from the
 * old toolbar, removes it from the Word2003 panel, adds the new one, initializes and loads it,
 * then attaches click handling again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Infusion.Silverlight.Controls.Menu;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class Word2003Control : TransitionCommon.Office2003ControlBase
    {
        /// <summary>
        /// These margins are copied once from the designer-created toolbars; because Localize
        /// replaces those toolbars, these copies are the only record of the original layout.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness formatToolbarMargin;

        public Word2003Control()
        {
            InitializeComponent();

            rootToolbarMargin = RootMenuToolbar.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            formatToolbarMargin = FormattingToolbar.Margin;
        }



        #region Methods and Events

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // Child windows go on the popup canvas at absolute offsets; for example, point (120,
            // 40) puts the element's top-left corner 120 right and 40 down from the canvas origin.
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void Localize(string culture)
        {
            this.ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2007Background.png");

            RemoveToolBarClickHandling(RootMenuToolbar);
            Word2003.Children.Remove(RootMenuToolbar);

            RootMenuToolbar = new Office2003RootMenuToolBar();
            RootMenuToolbar.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbar.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbar.Margin = rootToolbarMargin;
            // A z-index of 20000 keeps the root menu bar above sibling elements with lower z-index
            // values.
            Canvas.SetZIndex(RootMenuToolbar, 20000);
            Word2003.Children.Add(RootMenuToolbar);
            RootMenuToolbar.Init("RootMenuToolbar", culture);
            RootMenuToolbar.Load();

            AddToolBarClickHandling(RootMenuToolbar);

            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbar", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref FormattingToolbar, "FormattingToolbar", culture, HorizontalAlignment.Left, formatToolbarMargin);
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbar", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // This is set after the rebuild because UpdateButtonToolBar replaced the question
            // toolbar with a new instance that lacks this setting.
            QuestionToolbar.BackgroundOff = true;

            tbHowToUse.Text = TransitionCommon.LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = Infusion.Silverlight.Controls.FontManager.FontSource;
        }

        public void ClickMe()
        {
        }

        /// <summary>
        /// The toolbar is passed by ref so the caller's field ends up pointing at the new instance
        /// rather than the detached one.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        #endregion Methods and Events
    }
}
