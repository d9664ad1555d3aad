namespace ZalleVia.DS
{
    public interface IStatusBarStyleManager
    {
        /// <summary>
        /// isLight gives light status bar icons, for a dark bar.
        /// </summary>
        void UpdateStatusBarTheme(bool isLight);
    }
}
