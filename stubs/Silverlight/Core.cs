// Stand-in for the Silverlight 4 runtime: a plain element tree with properties and events, no layout and no drawing.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;

    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum TextWrapping { NoWrap, Wrap }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            this.TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; }
    }

    public struct FontWeight
    {
        internal int Weight;
    }

    public static class FontWeights
    {
        public static FontWeight Bold => new FontWeight { Weight = 700 };
    }

    public class PropertyPath
    {
        public PropertyPath(object path)
        {
            this.Path = path;
        }

        /// <summary>A DependencyProperty, or the name of one.</summary>
        internal object Path { get; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    /// <summary>
    /// Holds only a default value and is built through an internal constructor, whereas Silverlight
    /// creates dependency properties with DependencyProperty.Register and gives them a name, an
    /// owner type and optional change callbacks.
    /// </summary>
    public class DependencyProperty
    {
        internal readonly object DefaultValue;

        internal DependencyProperty(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }
    }

    public class DependencyObject
    {
        /// <summary>Values set by a running or holding storyboard; they hide the local value.</summary>
        internal readonly Dictionary<DependencyProperty, (object Owner, double Value)> Animated = new Dictionary<DependencyProperty, (object Owner, double Value)>();

        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher => Dispatcher.Current;

        public object GetValue(DependencyProperty dp)
        {
            if (this.Animated.TryGetValue(dp, out (object Owner, double Value) animated))
            {
                return animated.Value;
            }

            return this.values.TryGetValue(dp, out object value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            // Stores the value without raising any change callback, unlike Silverlight, which
            // notifies property metadata and bindings when a value changes.
            this.values[dp] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty OpacityProperty = new DependencyProperty(1.0);

        private static UIElement hovered;

        internal UIElement VisualParent;

        public event MouseEventHandler MouseEnter;

        public event MouseEventHandler MouseLeave;

        public event MouseButtonEventHandler MouseLeftButtonUp;

        public double Opacity
        {
            get { return (double)this.GetValue(OpacityProperty); }
            set { this.SetValue(OpacityProperty, value); }
        }

        public Visibility Visibility { get; set; }

        public bool IsHitTestVisible { get; set; } = true;

        public Projection Projection { get; set; }

        public Effect Effect { get; set; }

        internal virtual IEnumerable<UIElement> Kids => Enumerable.Empty<UIElement>();

        /// <summary>Visible with an opacity above 0, all the way up.</summary>
        internal bool Shown => this.Up().All(e => e.Visibility == Visibility.Visible && e.Opacity > 0);

        /// <summary>Mouse input reaches it: neither it nor an ancestor is collapsed or not hit-test visible.</summary>
        internal bool Reachable => this.Up().All(e => e.Visibility == Visibility.Visible && e.IsHitTestVisible);

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            // Always returns a transform that leaves points unchanged, whatever the two elements'
            // positions are, whereas Silverlight computes the real offset between them.
            return new GeneralTransform();
        }

        /// <summary>Moves the pointer onto the element (null: off every element).</summary>
        internal static void Hover(UIElement target)
        {
            if (target != null && !target.Reachable)
            {
                target = null;
            }

            if (target == hovered)
            {
                return;
            }

            UIElement left = hovered;
            hovered = target;
            left?.MouseLeave?.Invoke(left, new MouseEventArgs());
            target?.MouseEnter?.Invoke(target, new MouseEventArgs());
        }

        /// <summary>A left click: a hover, then MouseLeftButtonUp bubbling up to the first button, which raises Click.</summary>
        internal void MouseClick()
        {
            Hover(this);
            if (!this.Reachable)
            {
                return;
            }

            MouseButtonEventArgs args = new MouseButtonEventArgs();
            foreach (UIElement e in this.Up().ToList())
            {
                if (e is ButtonBase button)
                {
                    button.OnClick();
                    return;
                }

                e.MouseLeftButtonUp?.Invoke(e, args);
            }
        }

        internal IEnumerable<UIElement> Up()
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                yield return e;
            }
        }

        internal IEnumerable<UIElement> Subtree()
        {
            return new[] { this }.Concat(this.Kids.ToList().SelectMany(k => k.Subtree()));
        }

        internal void Adopt(UIElement child)
        {
            child.VisualParent = this;
            if (this.Up().Last() == Application.Current?.RootVisual)
            {
                child.Join();
            }
        }

        /// <summary>The element has joined the tree under RootVisual: Loaded now, LayoutUpdated after.</summary>
        internal void Join()
        {
            foreach (FrameworkElement e in this.Subtree().OfType<FrameworkElement>().ToList())
            {
                e.OnLoaded();
                this.Dispatcher.BeginInvoke(e.OnLayoutUpdated);
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>The names given in this element's XAML file.</summary>
        internal Dictionary<string, object> NameScope;

        public event RoutedEventHandler Loaded;

        public event EventHandler LayoutUpdated;

        public string Name { get; set; }

        public DependencyObject Parent => this.VisualParent;

        public double Width { get; set; } = double.NaN;

        /// <summary>
        /// With no layout pass, this reports the Width set on the element, or 0 when Width is left
        /// at NaN, whereas Silverlight reports the width that layout measured.
        /// </summary>
        public double ActualWidth => double.IsNaN(this.Width) ? 0 : this.Width;

        /// <summary>
        /// Always 0, because there is no layout, whereas Silverlight reports the rendered height.
        /// </summary>
        public double ActualHeight => 0;

        public Thickness Margin { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        /// <summary>What this element's XAML file named, else a named element below it, not inside another UserControl.</summary>
        public object FindName(string name)
        {
            FrameworkElement scope = this.Up().OfType<FrameworkElement>().FirstOrDefault(e => e.NameScope != null) ?? this;
            if (scope.NameScope != null && scope.NameScope.TryGetValue(name, out object found))
            {
                return found;
            }

            return Below(scope, name);
        }

        internal void OnLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }

        internal void OnLayoutUpdated()
        {
            this.LayoutUpdated?.Invoke(this, EventArgs.Empty);
        }

        private static FrameworkElement Below(UIElement parent, string name)
        {
            foreach (UIElement kid in parent.Kids)
            {
                FrameworkElement found = (kid as FrameworkElement)?.Name == name ? (FrameworkElement)kid : kid is UserControl ? null : Below(kid, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }
}
