namespace ZalleVia.Entities
{
    /// <summary>
    /// The app a site profile belongs to; only Velledor profiles are listed.
    /// </summary>
    public enum ApplicationType
    {
        Velledor = 1
    }
}
