// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace cope.Helper
{
    /// <summary>
    /// Prints the values of an object's properties marked with <see cref="PrintValueAttribute"/>.
    /// </summary>
    public static class ObjectExt
    {
        /// <summary>
        /// One line "Name: value" for each marked property, inherited and overridden ones included,
        /// indented with indentLevel tabs; the items of a list follow on lines one tab deeper.
        /// </summary>
        public static string GetPrintValues(this object obj, int indentLevel)
        {
            string indent = new string('\t', indentLevel);
            var sb = new StringBuilder();
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetIndexParameters().Length > 0 || !Attribute.IsDefined(property, typeof(PrintValueAttribute), true))
                    continue;

                object value = property.GetValue(obj, null);
                if (value is IEnumerable && !(value is string))
                {
                    sb.AppendLine(indent, property.Name + ":");
                    foreach (var item in (IEnumerable)value)
                        sb.AppendLine(indent + '\t', Convert.ToString(item));
                }
                else
                {
                    sb.AppendLine(indent, property.Name + ": " + (value ?? "null"));
                }
            }
            return sb.ToString();
        }
    }
}
