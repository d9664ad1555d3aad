namespace ZalleVia.Helper
{
    /// <summary>
    /// Marks a posted object that is sent as multipart form data instead of JSON.
    /// </summary>
    public interface IMultiPartFormDataContent
    {
    }
}
