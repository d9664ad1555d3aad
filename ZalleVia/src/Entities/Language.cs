/*
 * Supported languages with explicit values starting at 1, so the default 0 is not a member.
 */
using ZalleVia.Helper;
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public enum Language
    {
        Turkish = 1,
        English = 2,
        Azerbaijani = 3,
        Russian = 4,
        Ukrainian = 5,
        Uzbek = 6
    }
}
