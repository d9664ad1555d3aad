/*
 * Deployment environments, each tagged with a Description string. Production's description is
 * empty.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ZalleVia.Helper
{
    public enum EnvironmentType
    {
        [Description("alpha")]
        Alpha = 1,

        [Description("beta")]
        Beta = 2,

        [Description("")]
        Production = 3
    }
}
