namespace ZalleVia.Modules.Fault
{
    /// <summary>
    /// Operation Mode For Data Filling
    /// </summary>
    public enum OperationMode
    {
        /// <summary>
        /// Create is zero, so an unset mode value reads as Create.
        /// </summary>
        Create = 0,
        Edit = 1
    }
}
