namespace WelbeTix.Common
{
    /// <summary>
    /// Base class of the call pages (ActiveCallPage, ActiveCallBackPage): a <see cref="LayoutAwarePage"/> whose mouse
    /// back / forward buttons do not navigate. Those pages handle XButton1 themselves and leave only when no call is active.
    /// </summary>
    public class LayoutAwarePageNoGoBack : LayoutAwarePage
    {
        protected override bool NavigatesOnMouseButtons
        {
            // With false, the base PointerPressed handler ignores XButton1 and XButton2, and these
            // pages handle them themselves.
            get { return false; }
        }
    }
}
