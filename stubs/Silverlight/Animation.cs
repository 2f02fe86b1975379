// Stand-in for the Silverlight 4 runtime: the dispatcher, its timer and storyboards, on the real clock.
namespace System.Windows.Threading
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>The one UI thread's queue of work; it is also that thread's SynchronizationContext.</summary>
    public class Dispatcher : SynchronizationContext
    {
        internal static new readonly Dispatcher Current = new Dispatcher();

        private readonly List<(DateTime Due, long Order, Action Work)> queue = new List<(DateTime Due, long Order, Action Work)>();

        private long order;

        public void BeginInvoke(Action a)
        {
            this.Schedule(TimeSpan.Zero, a);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            this.BeginInvoke(() => d(state));
        }

        internal void Schedule(TimeSpan delay, Action work)
        {
            lock (this.queue)
            {
                this.queue.Add((DateTime.UtcNow + delay, this.order++, work));
            }
        }

        /// <summary>Runs the next piece of work that is due; false when none is. An exception the application does not handle is thrown on.</summary>
        internal bool RunOne()
        {
            (DateTime Due, long Order, Action Work) next;
            lock (this.queue)
            {
                if (this.queue.Count == 0 || (next = this.queue.Min()).Due > DateTime.UtcNow)
                {
                    return false;
                }

                this.queue.Remove(next);
            }

            try
            {
                next.Work();
            }
            catch (Exception e)
            {
                if (Application.Current == null || !Application.Current.OnUnhandledException(e))
                {
                    throw;
                }
            }

            return true;
        }
    }

    public class DispatcherTimer
    {
        private int generation;

        public event EventHandler Tick;

        public TimeSpan Interval { get; set; }

        public void Start()
        {
            this.Next(++this.generation);
        }

        public void Stop()
        {
            this.generation++;
        }

        private void Next(int started)
        {
            Dispatcher.Current.Schedule(this.Interval, () =>
            {
                if (started == this.generation)
                {
                    this.Tick?.Invoke(this, EventArgs.Empty);
                    if (started == this.generation)
                    {
                        this.Next(started);
                    }
                }
            });
        }
    }
}

namespace System.Windows.Media.Animation
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Threading;

    public class Timeline : DependencyObject
    {
        internal DependencyObject Target;
        internal string TargetName;
        internal PropertyPath TargetProperty;

        public event EventHandler Completed;

        public Duration Duration { get; set; }

        internal void OnCompleted()
        {
            this.Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }
    }

    public class TimelineCollection : List<Timeline>
    {
    }

    /// <summary>Sets each animation's From at Begin and its To after its Duration, then holds it; Stop takes the animated values away.</summary>
    public class Storyboard : Timeline
    {
        /// <summary>The XAML component whose names TargetName refers to.</summary>
        internal FrameworkElement Scope;

        private int generation;

        public TimelineCollection Children { get; } = new TimelineCollection();

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            timeline.Target = target;
        }

        public static void SetTargetName(Timeline element, string name)
        {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.TargetProperty = path;
        }

        public void Begin()
        {
            int run = ++this.generation;
            TimeSpan longest = TimeSpan.Zero;
            // Each child is cast to DoubleAnimation, so a child of any other type throws here.
            // Silverlight's Storyboard also plays other animation types and nested storyboards.
            foreach (DoubleAnimation animation in this.Children)
            {
                (DependencyObject target, DependencyProperty property) = this.Resolve(animation);
                double from = animation.From ?? (double)target.GetValue(property);
                target.Animated[property] = (this, from);
                longest = animation.Duration.TimeSpan > longest ? animation.Duration.TimeSpan : longest;
                Dispatcher.Current.Schedule(animation.Duration.TimeSpan, () =>
                {
                    if (run == this.generation && target.Animated.TryGetValue(property, out (object Owner, double Value) held) && held.Owner == this)
                    {
                        // The value jumps straight to To once Duration has passed, with none of
                        // the values in between that Silverlight would produce. When To is null,
                        // this stub holds From, whereas Silverlight animates from From to the
                        // property's base value.
                        target.Animated[property] = (this, animation.To ?? from);
                    }
                });
            }

            Dispatcher.Current.Schedule(longest, () =>
            {
                if (run == this.generation)
                {
                    this.OnCompleted();
                }
            });
        }

        public void Stop()
        {
            this.generation++;
            foreach (Timeline animation in this.Children)
            {
                (DependencyObject target, DependencyProperty property) = this.Resolve(animation);
                if (target.Animated.TryGetValue(property, out (object Owner, double Value) held) && held.Owner == this)
                {
                    target.Animated.Remove(property);
                }
            }
        }

        private (DependencyObject, DependencyProperty) Resolve(Timeline animation)
        {
            DependencyObject target = animation.Target ?? (DependencyObject)this.Scope.FindName(animation.TargetName);
            DependencyProperty property = animation.TargetProperty.Path as DependencyProperty
                ?? (DependencyProperty)target.GetType().GetField(animation.TargetProperty.Path + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            return (target, property);
        }
    }
}
