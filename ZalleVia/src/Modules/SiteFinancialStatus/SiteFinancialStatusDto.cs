/*
 * Holds one financial status entry from the cash endpoint; Currency starts as "TL" unless set
 * otherwise.
 */
using ZalleVia.Helper;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public class SiteFinancialStatusDto
    {
        public string Currency { get; set; } = "TL";
        public double Balance { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
        public string Value { get; set; }
        
    }

    
}
