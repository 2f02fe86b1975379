namespace WordTransitionHelper.Tests
{
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using Infusion.Silverlight.Controls.Ribbon;
    using TransitionCommon;
    using Xunit;

    /// <summary>
    /// What no user start reaches: the ribbon's mode as FlipPresenter sets it, the pages' SetClickEvent, and the rules of a sequence's run.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void FlipPresenterStopsTheRibbonsMouseInput()
        {
            FlipPresenter presenter = new FlipPresenter();
            // RibbonCtrl2010 as FlipPresenter sets it up.
            ButtonBase paste = (ButtonBase)((Word2010Control)presenter.FindName("RibbonCtrl2010")).FindItem("PasteButton");
            bool clicked = false;
            paste.Click += (sender, e) => clicked = true;
            paste.MouseClick();
            Assert.False(clicked);
        }

        [Fact]
        public void SetClickEventMakesClickRectClickThePage()
        {
            Office2010ControlBase[] pages =
            {
                new Word2010Backstage(), new Word2010BackstageInfo(), new Word2010BackstageShare(), new Word2010BackstageShareEMail(), new Word2010BackstageOptions(),
                new Word2010BackstagePrint(), new Word2010BackstageNew(), new Word2010BackstageHelp(), new Word2010BackstageRecent()
            };
            foreach (Office2010ControlBase page in pages)
            {
                // Counted per page.
                int clicks = 0;
                page.Click += (senderName, pathText) => clicks++;
                UIElement clickRect = (UIElement)page.FindName("ClickRect");
                // Before SetClickEvent this click must not count. After it, exactly one more does,
                // so the total is 1.
                clickRect.MouseClick();
                page.GetType().GetMethod("SetClickEvent").Invoke(page, null);
                clickRect.MouseClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ASequencePassesOverUnknownNamesSelectsATabAndEndsOnceEvenWithNoSteps()
        {
            FlipPresenter presenter = new FlipPresenter();
            TransitionSequence seq = presenter.GetSequence("Test");
            // An unknown name must be passed over, not end the run early.
            seq.Items.Add(new TransitionSequenceItem { Name = "NoSuchElement", CommandType = TransitionCommandType.Click });
            seq.Items.Add(new TransitionSequenceItem { Name = "InsertTab", CommandType = TransitionCommandType.Click });
            int ended = 0;
            // Each PropertyChanged is counted as one end of a run.
            seq.PropertyChanged += (sender, e) => ended++;
            presenter.RunSequence(seq);
            RunDispatcherFor(4500);

            Assert.Equal(1, ended);
            // InsertTab is index 1 of its ribbon, so the click step selected it.
            Assert.Equal(1, ((Ribbon)((RibbonTab)presenter.GetElement("InsertTab")).Parent).SelectedTabIndex);

            // An unknown sequence name still yields a sequence, one with no steps. It must end
            // once as well.
            TransitionSequence empty = presenter.GetSequence("NoSuchSequence");
            empty.PropertyChanged += (sender, e) => ended++;
            presenter.RunSequence(empty);
            RunDispatcherFor(1500);

            Assert.Equal(2, ended);
        }

        private static void RunDispatcherFor(int milliseconds)
        {
            // Runs queued dispatcher work, one item every 5 ms, until the time has passed. Timed
            // steps only happen while this loop runs.
            for (Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < milliseconds; Thread.Sleep(5))
            {
                Dispatcher.Current.RunOne();
            }
        }
    }
}
