/*
 * Holds only the message text of an unsuccessful HTTP result.
 */
namespace ZalleVia.Entities
{
    public class NotSuccessHttpResult
    {
        public string Message { get; set; }
    }
}
