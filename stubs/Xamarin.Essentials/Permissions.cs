// Stands in for Xamarin.Essentials Permissions: each permission's status is kept here; a request is
// answered by the host (the person at the phone), and stays as it was while no host answers.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class Photos : BasePermission { }

        static readonly Dictionary<Type, PermissionStatus> statuses = new Dictionary<Type, PermissionStatus>();

        /// <summary>Set by the host: asked with the permission's name when the app requests it.</summary>
        public static Func<string, Task<PermissionStatus>> RequestHandler { get; set; }

        /// <summary>For the host: grants or revokes a permission as the phone's settings would.</summary>
        public static void SetStatus<TPermission>(PermissionStatus status) where TPermission : BasePermission
        {
            lock (statuses) statuses[typeof(TPermission)] = status;
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            lock (statuses)
                return Task.FromResult(statuses.TryGetValue(typeof(TPermission), out var status) ? status : PermissionStatus.Unknown);
        }

        public static async Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            var status = await CheckStatusAsync<TPermission>();
            if (status == PermissionStatus.Granted || RequestHandler == null)
                return status;
            status = await RequestHandler(typeof(TPermission).Name);
            SetStatus<TPermission>(status);
            return status;
        }
    }
}
