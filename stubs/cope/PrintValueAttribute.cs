// Stand-in for the missing cope library: written from its callers in this repository.
using System;

namespace cope
{
    /// <summary>
    /// Marks a property whose value <see cref="Helper.ObjectExt.GetPrintValues"/> prints.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class PrintValueAttribute : Attribute
    {
    }
}
