/*
 * Declares an empty ContentPage marked with the SelectionView attribute.
 */
using Xamarin.Forms;

namespace ZalleVia.Modules.Persons
{
    [SelectionView]
    public class PendingPersonsBase : ContentPage
    {

    }
}
