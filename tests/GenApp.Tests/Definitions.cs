/*
 * Builds the map definitions the tests load: the shipped one read from disk, and a small one made
 * of a gold deposit, one jitter chunk aliased flat and one grassland zone, whose chunk and deposit
 * text a test can replace. Loaded seeds a new WorldGenerator before it loads a definition into it.
 */
using System.IO;
using System.Xml;
using TerrariaWorldGen;

namespace GenApp.Tests
{
    /// <summary>
    /// Map definitions for the tests: the one shipped with the program, and a small one whose
    /// parts a test can swap.
    /// </summary>
    internal static class Definitions
    {
        /// <summary>
        /// The path is relative, so it resolves against the current directory when the tests run.
        /// </summary>
        public const string ShippedPath = "MapDefinition.xml";

        public const string Deposits = "<Deposit Type='Gold' MinDepth='0.6' MaxDepth='0.9' DepositSize='6' QuantityFactor='2' />";

        /// <summary>
        /// Tests edit this text with string Replace, for example "jitter" to "Plain" or "/&gt;" to
        /// "AvoidClustering='true' /&gt;", so its exact spelling matters.
        /// </summary>
        public const string Chunks = "<Chunk type='jitter' alias='flat' MinWidth='1' MaxWidth='40' MinHeight='0' MaxHeight='8' MinDepth='0' MaxDepth='8' />";

        public static string Small(string chunks = Chunks, string deposits = "<ResourceDeposits>" + Deposits + "</ResourceDeposits>")
        {
            return "<CopeTerrariaGen>" + deposits +
                   "<Surface MinLevel='0.02'><Chunks>" + chunks + "</Chunks>" +
                   "<Zones><Zone type='grassland' MaxNum='-1' /></Zones></Surface></CopeTerrariaGen>";
        }

        public static XmlElement Parse(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        public static XmlElement Shipped()
        {
            return Parse(File.ReadAllText(ShippedPath));
        }

        public static WorldGenerator Loaded(XmlElement definition, int seed)
        {
            var gen = new WorldGenerator();
            gen.SetSeed(seed);
            gen.Load(definition);
            return gen;
        }
    }
}
