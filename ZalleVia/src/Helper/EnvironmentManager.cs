/*
 * Holds one environment entry per API type, with both starting at Production and channel 0, as
 * shared static state that the rest of the app reads and changes in place. ChangeEnvironment
 * changes the Type and Channel of one entry or of all entries. GetBaseUrl reads the BaseUrl of the
 * entry for a given API type.
 */
using ZalleVia.Modules.Settings;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Helper
{
    public static class EnvironmentManager
    {
        public const string ApplicationName = "ZalleVia";
        /// <summary>
        /// The entries are mutable objects that are changed in place. Lookups by ApiType take the
        /// first match, so a duplicate entry would only ever be changed by the All case.
        /// </summary>
        public static List<EnvironmentDto> Environments { get; set; } = new List<EnvironmentDto>()
        {
            new EnvironmentDto(){ApiType = ApiType.Account , Type = EnvironmentType.Production, Channel=0, ApiTypeName = "AccountApi"},
            new EnvironmentDto(){ApiType = ApiType.Manager , Type = EnvironmentType.Production, Channel=0, ApiTypeName = "ManagerApi"},
        };
        public const string ApplicationVersion = "800";

        public static void ChangeEnvironment(ApiType apiType, EnvironmentType environmentType, int channel)
        {
            switch (apiType)
            {
                case ApiType.All:
                    foreach (var env in Environments)
                    {
                        env.Type = environmentType;
                        env.Channel = channel;
                    }
                    break;
                case ApiType.Account:
                    var account = Environments.FirstOrDefault(x => x.ApiType == ApiType.Account);
                    if (account != null)
                    {
                        account.Channel = channel;
                        account.Type = environmentType;
                    }
                    break;
                case ApiType.Manager:
                    var manager = Environments.FirstOrDefault(x => x.ApiType == ApiType.Manager);
                    if (manager != null)
                    {
                        manager.Channel = channel;
                        manager.Type = environmentType;
                    }
                    break;
                // Any other ApiType value ignores the given environment and channel and resets
                // every entry to Production, channel 0.
                default:
                    foreach (var env in Environments)
                    {
                        env.Type = EnvironmentType.Production;
                        env.Channel = 0;
                    }
                    break;
            }
        }

        public static string GetBaseUrl(ApiType apiType)
        {
            // A type with no entry gives an empty string. ApiType.All is one such type, since the
            // initial list has no entry for it.
            var env = Environments.FirstOrDefault(x => x.ApiType == apiType);
            if (env == null)
                return string.Empty;
            return env.BaseUrl;

        }
    }
}
