
/*
 * Defines user connection states, with Deleted at 0 so an unset value reads as Deleted.
 */
namespace ZalleVia.Modules.Persons.Models
{
    public enum UserStatus
    {
        Connected = 2,
        NotConnected = 1,
        Deleted = 0
    }
}
