/*
 * Holds a page name and a list of parameters for that page.
 */
using System.Collections.Generic;

namespace ZalleVia.Utility
{
    public class NavigationObject
    {
        public string PageName { get; set; }
        public List<object> PageParameters { get; set; }
    }
}
