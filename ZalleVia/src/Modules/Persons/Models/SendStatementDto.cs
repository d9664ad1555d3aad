/*
 * Pairs a ProfileExternalId with an Email, both kept as plain strings.
 */
namespace ZalleVia.Modules.Persons.Models
{
    public class SendStatementDto
    {
        #region Properties

        public string ProfileExternalId { get; set; }

        public string Email { get; set; }

        #endregion Properties
    }
}
