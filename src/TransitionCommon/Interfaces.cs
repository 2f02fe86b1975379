namespace TransitionCommon
{
    using System.Windows;

    public delegate void ClickEventHandler(string senderName, string pathText);

    public delegate void ToolTipHandler(string toolTip);

    /// <summary>
    /// A view of a presenter: it reads its labels and finds its items by name.
    /// </summary>
    public interface ITransitionView
    {
        void Localize(string culture);

        DependencyObject FindItem(string findName);
    }

    /// <summary>
    /// A view whose commands the user hovers and clicks (Word 2003).
    /// </summary>
    public interface ITransitionViewInteractive
    {
        event ClickEventHandler Click;

        event ToolTipHandler MouseOver;

        event ToolTipHandler MouseOff;
    }

    /// <summary>
    /// A view that only shows where a command lives (Word 2010); a click on it goes back.
    /// </summary>
    public interface ITransitionViewPassive
    {
        event ClickEventHandler Click;
    }
}
