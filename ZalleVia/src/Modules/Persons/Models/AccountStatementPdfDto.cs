/*
 * Holds two plain strings that pair a statement document's Url with a ProfileExternalId.
 */
namespace ZalleVia.Modules.Persons.Models
{
    public class AccountStatementPdfDto
    {
        #region Properties

        public string Url { get; set; }

        public string ProfileExternalId { get; set; }

        #endregion Properties
    }
}
