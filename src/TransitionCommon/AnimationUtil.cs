namespace TransitionCommon
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;

    public static class AnimationUtil
    {
        /// <summary>
        /// Turns the element about its PlaneProjection's property (RotationY) while fading it.
        /// </summary>
        public static void FlipElement(UIElement element, object property, double from, double to, double opacityFrom, double opacityTo, EventHandler completed)
        {
            PlaneProjection projection = new PlaneProjection();
            element.Projection = projection;
            Storyboard storyboard = Animate(new Storyboard(), projection, property, from, to, 600);
            Animate(storyboard, element, UIElement.OpacityProperty, opacityFrom, opacityTo, 600);
            storyboard.Completed += completed;
            storyboard.Begin();
        }

        /// <summary>
        /// Fades the element in from blurred, or out to blurred.
        /// </summary>
        /// <param name="completed">Called when done; may be null.</param>
        public static void BlurFadeElement(UIElement element, bool fadeOut, int milliseconds, EventHandler completed)
        {
            BlurEffect blur = new BlurEffect();
            element.Effect = blur;
            Storyboard storyboard = Animate(new Storyboard(), blur, BlurEffect.RadiusProperty, fadeOut ? 0 : 10, fadeOut ? 10 : 0, milliseconds);
            Animate(storyboard, element, UIElement.OpacityProperty, fadeOut ? 1 : 0, fadeOut ? 0 : 1, milliseconds);
            storyboard.Completed += completed;
            storyboard.Begin();
        }

        /// <summary>
        /// Adds an animation of the target's property to the storyboard.
        /// </summary>
        internal static Storyboard Animate(Storyboard storyboard, DependencyObject target, object property, double from, double to, int milliseconds)
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.From = from;
            animation.To = to;
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(milliseconds));
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            storyboard.Children.Add(animation);
            return storyboard;
        }
    }
}
