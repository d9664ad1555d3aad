/*
 * Exception for an unexpected type. The parameterless form takes its message from a localized
 * resource, and the other constructors pass the message and inner exception through.
 */
using System;
using ZalleVia.Globalization;

namespace ZalleVia.Helper
{
    public class UnexpectedTypeException : Exception
    {
        public UnexpectedTypeException() : base(AppResources.UnexpectedTypeException_SonucCevrilirkenHataOlustu)
        {
        }

        public UnexpectedTypeException(string message) : base(message)
        {
        }

        public UnexpectedTypeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
