/*
 * Html tag handler that renders lists as plain text. Each opening li starts a new tab-indented
 * bullet line, and a closing ul adds a newline.
 */
using Android.Text;
using Java.Lang;
using Org.Xml.Sax;

namespace ZalleVia.Droid.Renderers
{
    public class CustomTagHandler : Java.Lang.Object, Android.Text.Html.ITagHandler
    {
        public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
        {
            if (tag.Equals("ul") && !opening) output.Append("\n");
            if (tag.Equals("li") && opening) output.Append("\n\t• ");
        }
    }
}
