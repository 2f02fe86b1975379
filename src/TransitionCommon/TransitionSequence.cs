namespace TransitionCommon
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;

    public enum TransitionCommandType
    {
        Click,
        Passive
    }

    /// <summary>
    /// A step of a sequence: the element of that name is selected (Click) or flashed (Passive).
    /// </summary>
    public class TransitionSequenceItem
    {
        public string Name { get; set; }

        public TransitionCommandType CommandType { get; set; }
    }

    /// <summary>
    /// The steps that lead from a Word 2003 command to its place in Word 2010.
    /// PropertyChanged is raised when a run has played its last step.
    /// </summary>
    public class TransitionSequence : INotifyPropertyChanged
    {
        public TransitionSequence()
        {
            this.Items = new List<TransitionSequenceItem>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public string MenuItemText { get; set; }

        public List<TransitionSequenceItem> Items { get; private set; }

        internal void OnPlayed()
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("Items"));
            }
        }
    }

    /// <summary>
    /// A view of a presenter: where it stands, whether it is shown first, and whether it opens over the others.
    /// </summary>
    public class TransitionViewMetaData
    {
        private readonly FrameworkElement control;

        public TransitionViewMetaData(bool isDefault, bool isChildWindow, bool unused, FrameworkElement control, Point location, int unusedIndex)
        {
            this.IsDefault = isDefault;
            this.IsChildWindow = isChildWindow;
            this.control = control;
            this.Location = location;
        }

        public bool IsDefault { get; private set; }

        public bool IsChildWindow { get; private set; }

        public Point Location { get; private set; }

        public FrameworkElement GetControl()
        {
            return this.control;
        }
    }
}
