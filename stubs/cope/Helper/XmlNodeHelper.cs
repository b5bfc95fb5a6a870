// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Globalization;
using System.Xml;

namespace cope.Helper
{
    /// <summary>
    /// Reads typed values from the attributes of an <see cref="XmlNode"/>. Numbers are read in the
    /// invariant culture and enum names regardless of case.
    /// </summary>
    public static class XmlNodeHelper
    {
        #region Required

        /// <summary>
        /// Reads the attribute as a double; throws when it is missing or unreadable.
        /// </summary>
        public static double ReadDouble(this XmlNode node, string name)
        {
            return Read(node, name, s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the attribute as an int; throws when it is missing or unreadable.
        /// </summary>
        public static int ReadInt(this XmlNode node, string name)
        {
            return Read(node, name, s => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the attribute as a bool; throws when it is missing or unreadable.
        /// </summary>
        public static bool ReadBool(this XmlNode node, string name)
        {
            return Read(node, name, bool.Parse);
        }

        /// <summary>
        /// Reads the attribute's text; throws when it is missing.
        /// </summary>
        public static string ReadString(this XmlNode node, string name)
        {
            return Read(node, name, s => s);
        }

        /// <summary>
        /// Reads the attribute as a name of T; throws when it is missing or unreadable.
        /// </summary>
        public static T ReadEnum<T>(this XmlNode node, string name) where T : struct
        {
            return Read(node, name, s => (T)Enum.Parse(typeof(T), s, true));
        }
        #endregion

        #region With default

        /// <summary>
        /// Reads the attribute as a double, or gives defaultValue when it is missing.
        /// </summary>
        public static double ReadDouble(this XmlNode node, string name, double defaultValue)
        {
            return HasAttribute(node, name) ? ReadDouble(node, name) : defaultValue;
        }

        /// <summary>
        /// Reads the attribute as an int, or gives defaultValue when it is missing.
        /// </summary>
        public static int ReadInt(this XmlNode node, string name, int defaultValue)
        {
            return HasAttribute(node, name) ? ReadInt(node, name) : defaultValue;
        }

        /// <summary>
        /// Reads the attribute as a bool, or gives defaultValue when it is missing.
        /// </summary>
        public static bool ReadBool(this XmlNode node, string name, bool defaultValue)
        {
            return HasAttribute(node, name) ? ReadBool(node, name) : defaultValue;
        }

        /// <summary>
        /// Reads the attribute's text, or gives defaultValue when it is missing.
        /// </summary>
        public static string ReadString(this XmlNode node, string name, string defaultValue)
        {
            return HasAttribute(node, name) ? ReadString(node, name) : defaultValue;
        }

        /// <summary>
        /// Reads the attribute as a name of T, or gives defaultValue when it is missing.
        /// </summary>
        public static T ReadEnum<T>(this XmlNode node, string name, T defaultValue) where T : struct
        {
            return HasAttribute(node, name) ? ReadEnum<T>(node, name) : defaultValue;
        }
        #endregion

        private static bool HasAttribute(XmlNode node, string name)
        {
            return node.Attributes != null && node.Attributes[name] != null;
        }

        private static T Read<T>(XmlNode node, string name, Func<string, T> parse)
        {
            if (!HasAttribute(node, name))
                throw new Exception("Missing attribute '" + name + "' in node '" + node.Name + "'.");
            string value = node.Attributes[name].Value;
            try
            {
                return parse(value);
            }
            catch (Exception e)
            {
                throw new Exception("Unreadable attribute '" + name + "' in node '" + node.Name + "': " + value, e);
            }
        }
    }
}
