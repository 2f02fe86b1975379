namespace WordTransitionHelper
{
    /// <summary>The smallest presenter, used in admin mode.</summary>
    public class TestPresenter : FlipPresenter { }
}
