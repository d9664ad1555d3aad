namespace ZalleVia.DS
{
    public interface IAnimationsChecker
    {
        /// <summary>
        /// Whether the device has its system animations turned on.
        /// </summary>
        bool AreAnimationsEnabled { get; }
    }
}
