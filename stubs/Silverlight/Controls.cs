// Stand-in for the Silverlight 4 runtime: the controls, text, shapes, brushes and images that the project uses; no drawing.
namespace System.Windows.Controls
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media;

    public enum Orientation { Vertical, Horizontal }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            // An element that already has a parent is silently moved here, whereas Silverlight
            // throws when an element is added while it is still the child of another element.
            this.owner.Adopt(item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].VisualParent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (UIElement item in this)
            {
                item.VisualParent = null;
            }

            base.ClearItems();
        }
    }

    public class Control : FrameworkElement
    {
        public FontFamily FontFamily { get; set; }

        public FontSource FontSource { get; set; }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get
            {
                return this.content;
            }

            set
            {
                if (this.content is UIElement old)
                {
                    old.VisualParent = null;
                }

                this.content = value;
                if (value is UIElement element)
                {
                    this.Adopt(element);
                }
            }
        }

        internal override IEnumerable<UIElement> Kids => this.content is UIElement element ? new[] { element } : base.Kids;
    }

    public class UserControl : ContentControl
    {
    }

    public class ToolTip : ContentControl
    {
    }

    public static class ToolTipService
    {
        private static readonly DependencyProperty ToolTipProperty = new DependencyProperty(null);

        public static object GetToolTip(DependencyObject element)
        {
            return element.GetValue(ToolTipProperty);
        }

        public static void SetToolTip(DependencyObject element, object value)
        {
            element.SetValue(ToolTipProperty, value);
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }

        public string TargetName { get; set; }

        internal override void OnClick()
        {
            base.OnClick();
            // Only writes the target to the console, whereas Silverlight's HyperlinkButton
            // navigates to NavigateUri in the frame or window named by TargetName.
            Console.WriteLine("navigate: " + this.NavigateUri + " " + this.TargetName);
        }
    }

    public class ProgressBar : Control
    {
        public double Value { get; set; }

        public double Maximum { get; set; } = 100;
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        internal override IEnumerable<UIElement> Kids => this.Children;
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        private static readonly DependencyProperty LeftProperty = new DependencyProperty(0.0);
        private static readonly DependencyProperty TopProperty = new DependencyProperty(0.0);
        private static readonly DependencyProperty ZIndexProperty = new DependencyProperty(0);

        public static double GetLeft(UIElement element)
        {
            return (double)element.GetValue(LeftProperty);
        }

        public static void SetLeft(UIElement element, double length)
        {
            element.SetValue(LeftProperty, length);
        }

        public static double GetTop(UIElement element)
        {
            return (double)element.GetValue(TopProperty);
        }

        public static void SetTop(UIElement element, double length)
        {
            element.SetValue(TopProperty, length);
        }

        public static void SetZIndex(UIElement element, int value)
        {
            element.SetValue(ZIndexProperty, value);
        }
    }

    public class TextBlock : FrameworkElement
    {
        public InlineCollection Inlines { get; } = new InlineCollection();

        /// <summary>The text of the inlines; setting it leaves one Run.</summary>
        public string Text
        {
            get
            {
                return string.Concat(this.Inlines.OfType<Run>().Select(r => r.Text));
            }

            set
            {
                this.Inlines.Clear();
                this.Inlines.Add(new Run { Text = value });
            }
        }

        public FontFamily FontFamily { get; set; }

        public double FontSize { get; set; }

        public FontWeight FontWeight { get; set; }

        public FontSource FontSource { get; set; }

        public TextWrapping TextWrapping { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal virtual void OnClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Documents
{
    using System.Collections.ObjectModel;

    public class Inline : DependencyObject
    {
        public double FontSize { get; set; }

        public FontWeight FontWeight { get; set; }
    }

    public class Run : Inline
    {
        public string Text { get; set; }
    }

    public class InlineCollection : Collection<Inline>
    {
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Rectangle : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace System.Windows.Media
{
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            this.Source = familyName;
        }

        public string Source { get; }
    }

    public class FontSource
    {
    }

    public abstract class Brush : DependencyObject
    {
    }

    /// <summary>
    /// The colour name passed to the constructor is ignored and the brush holds no colour, whereas
    /// Silverlight's SolidColorBrush carries a Color value.
    /// </summary>
    public class SolidColorBrush : Brush
    {
        /// <summary>A brush of a named colour, as XAML gives it.</summary>
        internal SolidColorBrush(string colorName)
        {
        }
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public abstract class Projection : DependencyObject
    {
    }

    public class PlaneProjection : Projection
    {
        public static readonly DependencyProperty RotationYProperty = new DependencyProperty(0.0);
    }

    public class Transform : DependencyObject
    {
    }

    public class GeneralTransform : DependencyObject
    {
        public Point Transform(Point point)
        {
            // Returns the point unchanged, whereas Silverlight maps it through the element's
            // actual transforms and layout offsets.
            return point;
        }
    }
}

namespace System.Windows.Media.Effects
{
    public abstract class Effect : DependencyObject
    {
    }

    public class BlurEffect : Effect
    {
        public static readonly DependencyProperty RadiusProperty = new DependencyProperty(0.0);
    }
}

namespace System.Windows.Media.Imaging
{
    using System.Collections.Generic;
    using System.IO;

    public class BitmapImage : ImageSource
    {
        /// <summary>
        /// Empty body, so no image is decoded and the stream is not read, whereas Silverlight's
        /// BitmapImage loads the picture from the stream.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
        }
    }

    /// <summary>Records what it was asked to render; no pixels.</summary>
    public class WriteableBitmap : ImageSource
    {
        internal readonly List<UIElement> Rendered = new List<UIElement>();

        public WriteableBitmap(UIElement element, Transform transform)
        {
            this.Render(element, transform);
        }

        public void Render(UIElement element, Transform transform)
        {
            // Only remembers the element and ignores the transform; no pixels are drawn, unlike
            // Silverlight, which renders the element into the bitmap's pixel buffer.
            this.Rendered.Add(element);
        }

        /// <summary>
        /// Does nothing, whereas Silverlight redraws the bitmap after a render or a change to its
        /// pixels.
        /// </summary>
        public void Invalidate()
        {
        }
    }
}
