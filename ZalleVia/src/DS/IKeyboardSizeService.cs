namespace ZalleVia.DS
{
    public interface IKeyboardSizeService
    {
        /// <summary>
        /// Returns (keyboard height, bottom Y) in DP.
        /// </summary>
        (int, int) GetKeyboardHeightAndY();
    }
}
