namespace ZalleVia.DS
{
    public interface IPayService
    {
        /// <summary>
        /// Starts reading a card on the payment terminal.
        /// </summary>
        void Read();

        void CancelRead();
    }
}
