/*
 * Marker attribute; ConvertToMultipartData skips properties that carry it.
 */
using System;

namespace ZalleVia.Helper
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MultipartIgnore : Attribute
    {
    }
}
