/*
 * Holds a company's tax office, tax number, Sgk company name, Sgk number and trade register number
 * as plain strings.
 */
namespace ZalleVia.Modules.Settings
{
    public class CorporateInformationDto
    {
        public string TaxOffice { get; set; }

        public string TaxNumber { get; set; }

        public string SgkCompanyName { get; set; }

        public string SgkNo { get;set;}

        public string TradeRegisterNo { get; set; }
    }
}
