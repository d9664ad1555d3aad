/*
 * Declares an Editor subclass with no members of its own, so it behaves as a plain Editor.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class TransparentEditor : Editor
    {
    }
}
