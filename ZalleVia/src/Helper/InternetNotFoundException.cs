/*
 * Exception for a missing internet connection, thrown by InitRequest before sending. The
 * parameterless form carries a localized resource message.
 */
using System;
using ZalleVia.Globalization;

namespace ZalleVia.Helper
{
    public class InternetNotFoundException : Exception
    {
        public InternetNotFoundException() : base(AppResources.App_LutfenInternetBaglantiniziKontrol)
        {
        }

        public InternetNotFoundException(string message) : base(message)
        {
        }

        public InternetNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
