namespace ZalleVia.Modules.Audit.Models
{
    /// <summary>
    /// The ids of api/audit/resultList; an audit with no result yet reads as NotStarted.
    /// </summary>
    public enum AuditResultType
    {
        NotStarted = 0,
        Available = 1,
        NotAvailable = 2,
        ReCheck = 3
    }
}
