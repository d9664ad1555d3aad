namespace ZalleVia.DS
{
    /// <summary>
    /// Platform-implemented contract for hiding the on-screen keyboard on demand.
    /// </summary>
    public interface IForceKeyboardService
    {
        void DismissKeyboard();
    }
}
