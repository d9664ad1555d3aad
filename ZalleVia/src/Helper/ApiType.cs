/*
 * API areas, each tagged with a Description string. All carries an empty one, and the numeric
 * values are not contiguous.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ZalleVia.Helper
{
    public enum ApiType
    {
        [Description("")]
        All = 0,

        [Description("account")]
        Account = 3,

        [Description("managerapi")]
        Manager = 5
    }
}
