namespace TransitionCommon
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Xml.Linq;
    using Infusion.Silverlight.Controls.Ribbon;

    /// <summary>
    /// Shows its views and plays the sequences that lead from one view's command to its place in another.
    /// </summary>
    public class TransitionPresenterBase : UserControl
    {
        /// <summary>
        /// Each tick plays one step of the running sequence, so steps are about a second apart.
        /// </summary>
        private readonly DispatcherTimer sequenceTimer = new DispatcherTimer();
        private readonly List<Storyboard> flashes = new List<Storyboard>();
        /// <summary>
        /// This is not readonly because LoadXML replaces the whole list.
        /// </summary>
        private List<TransitionSequence> sequences = new List<TransitionSequence>();
        private TransitionSequence runningSequence;
        /// <summary>
        /// This is the index of the next item to play in runningSequence.
        /// </summary>
        private int runningStep;

        public TransitionPresenterBase()
        {
            this.Views = new List<TransitionViewMetaData>();
            this.sequenceTimer.Interval = TimeSpan.FromSeconds(1);
            this.sequenceTimer.Tick += (sender, e) => this.PlayStep();
        }

        public List<TransitionViewMetaData> Views { get; private set; }

        /// <summary>
        /// The child-window views that are animated in.
        /// </summary>
        private IEnumerable<TransitionViewMetaData> ShownChildWindows
        {
            // A child window counts as shown while it takes hits. LoadDefaultView and ActivateView
            // set hit testing together with opacity.
            get { return this.Views.Where(v => v.IsChildWindow && v.GetControl().IsHitTestVisible); }
        }

        public virtual void InitializeViews()
        {
        }

        /// <summary>
        /// Reads the sequences: Sequence (Name, MenuItemText) with Item (Name, CommandType).
        /// </summary>
        public void LoadXML(Stream stream)
        {
            // This replaces every sequence, including empty ones that GetSequence added. A missing
            // attribute reads as null. Enum.Parse throws when CommandType is missing or names no
            // TransitionCommandType value.
            this.sequences = XDocument.Load(stream).Root.Elements("Sequence").Select(s =>
            {
                TransitionSequence sequence = new TransitionSequence();
                sequence.Name = (string)s.Attribute("Name");
                sequence.MenuItemText = (string)s.Attribute("MenuItemText");
                sequence.Items.AddRange(s.Elements("Item").Select(i => new TransitionSequenceItem
                {
                    Name = (string)i.Attribute("Name"),
                    CommandType = (TransitionCommandType)Enum.Parse(typeof(TransitionCommandType), (string)i.Attribute("CommandType"))
                }));
                return sequence;
            }).ToList();
        }

        /// <summary>
        /// The sequence of that name, or an empty one of that name.
        /// </summary>
        public TransitionSequence GetSequence(string name)
        {
            // With duplicate names, the first sequence wins.
            TransitionSequence sequence = this.sequences.FirstOrDefault(s => s.Name == name);
            if (sequence == null)
            {
                sequence = new TransitionSequence();
                sequence.Name = name;
                // The new sequence is stored, so later calls return the same instance along with
                // any handlers attached to it.
                this.sequences.Add(sequence);
            }

            return sequence;
        }

        /// <summary>
        /// The view of that name, else what a view finds by that name; null when none does.
        /// </summary>
        public DependencyObject GetElement(string name)
        {
            // A view's own name is checked before anything inside the views. Every view's control
            // must be an ITransitionView, or the cast below throws.
            TransitionViewMetaData view = this.Views.FirstOrDefault(v => v.GetControl().Name == name);
            if (view != null)
            {
                return view.GetControl();
            }

            // Views are searched in the order they were added, and the first match wins.
            return this.Views.Select(v => ((ITransitionView)v.GetControl()).FindItem(name)).FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// Puts each view at its place: the default one shown, the others hidden.
        /// </summary>
        public void LoadDefaultView()
        {
            foreach (TransitionViewMetaData meta in this.Views)
            {
                FrameworkElement control = meta.GetControl();
                Canvas.SetLeft(control, meta.Location.X);
                Canvas.SetTop(control, meta.Location.Y);
                control.Opacity = meta.IsDefault ? 1 : 0;
                control.IsHitTestVisible = meta.IsDefault;
            }
        }

        public void ActivateView(FrameworkElement view)
        {
            view.Opacity = 1;
            view.IsHitTestVisible = true;
        }

        public void HideAllChildWindows()
        {
            foreach (TransitionViewMetaData meta in this.ShownChildWindows)
            {
                ((Office2010ControlBase)meta.GetControl()).AnimateOut();
            }
        }

        /// <summary>
        /// Plays the sequence's steps about a second apart, then raises its PropertyChanged.
        /// </summary>
        public void RunSequence(TransitionSequence seq)
        {
            // Any running sequence is stopped first, so two sequences never share the timer.
            this.SequenceCleanup();
            this.runningSequence = seq;
            this.runningStep = 0;
            this.sequenceTimer.Start();
            // The first step plays at once and the timer plays the rest. For example, with three
            // items, the steps play at 0, 1 and 2 seconds, and the end is handled at 3 seconds.
            this.PlayStep();
        }

        public void SequenceCleanup()
        {
            this.sequenceTimer.Stop();
            this.runningSequence = null;
        }

        /// <summary>
        /// Stops the running flashes.
        /// </summary>
        public void ClearAnimations()
        {
            this.flashes.ForEach(f => f.Stop());
            this.flashes.Clear();
        }

        /// <summary>
        /// Shows a snapshot of the element on the image, with the child windows open over it when withChildWindows.
        /// </summary>
        public void RenderElement(FrameworkElement element, Image image, bool withChildWindows)
        {
            // The element is captured as it is drawn now. Child windows are drawn on top in the
            // order of Views.
            WriteableBitmap bitmap = new WriteableBitmap(element, null);
            if (withChildWindows)
            {
                foreach (TransitionViewMetaData meta in this.ShownChildWindows)
                {
                    bitmap.Render(meta.GetControl(), null);
                }
            }

            // Invalidate is needed before the rendered content shows.
            bitmap.Invalidate();
            image.Source = bitmap;
        }

        private void PlayStep()
        {
            TransitionSequence seq = this.runningSequence;
            if (this.runningStep == seq.Items.Count)
            {
                // Cleanup runs before OnPlayed, so a handler that starts another sequence is not
                // undone.
                this.SequenceCleanup();
                seq.OnPlayed();
                return;
            }

            TransitionSequenceItem item = seq.Items[this.runningStep++];
            DependencyObject element = this.GetElement(item.Name);
            RibbonTab tab = element as RibbonTab;
            // A child-window view is animated in, a clicked ribbon tab is selected, and any other
            // element that is found flashes. A name that finds nothing still uses up one tick.
            if (this.Views.Any(v => v.IsChildWindow && v.GetControl() == element))
            {
                ((Office2010ControlBase)element).AnimateIn();
            }
            else if (tab != null && item.CommandType == TransitionCommandType.Click)
            {
                // The tab's parent must be a Ribbon, or this cast throws.
                Ribbon ribbon = (Ribbon)tab.Parent;
                ribbon.SelectedTabIndex = ribbon.Children.IndexOf(tab);
            }
            else if (element != null)
            {
                // Opacity is animated from 0.2 to 1 with 800 as the duration. The storyboard is
                // kept so ClearAnimations can stop it.
                Storyboard flash = AnimationUtil.Animate(new Storyboard(), element, UIElement.OpacityProperty, 0.2, 1, 800);
                this.flashes.Add(flash);
                flash.Begin();
            }
        }
    }
}
