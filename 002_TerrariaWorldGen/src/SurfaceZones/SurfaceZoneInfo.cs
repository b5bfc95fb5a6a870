/*
 * Shared settings for one kind of surface zone, read from an XML node by Load. Make creates
 * concrete zones from these settings. AcceptsChunk filters chunks against include and exclude
 * alias lists. GetWeightMultiplier rescales the placement weight from the generator's recently
 * placed zones, favouring kinds not yet used and penalising ones used very recently. Load must run
 * before AcceptsChunk or ToString, because the alias lists are created only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using cope;
using cope.Helper;
using TerrariaWorldGen.WorldChunks;

namespace TerrariaWorldGen.SurfaceZones
{
    public abstract class SurfaceZoneInfo
    {
        [PrintValue]
        public abstract string Name
        { get; }

        [PrintValue]
        public double MaxWidthPercent
        { get; protected set; }

        [PrintValue]
        public double MinWidthPercent
        { get; protected set; }

        [PrintValue]
        public TileType StandardTile
        { get; protected set; }

        [PrintValue]
        public int MaxNum
        { get; protected set; }

        [PrintValue]
        public int Count
        { get; set; }

        [PrintValue]
        public double Weight
        { get; protected set; }

        [PrintValue]
        public bool AvoidClustering
        { get; protected set; }

        [PrintValue]
        public bool RegularPlacement
        { get; protected set; }

        /// <summary>
        /// Factory for the matching zone subclass with the given position and size.
        /// </summary>
        public abstract SurfaceZone Make(SurfaceGenerator gen, int x, int y, int w, int h);
        
        /// <summary>
        /// Excluded chunk aliases, consulted only when the include list is empty.
        /// </summary>
        HashSet<string> m_blackList;
        /// <summary>
        /// Included chunk aliases; when non-empty, it alone decides acceptance.
        /// </summary>
        HashSet<string> m_whiteList;
        
        /// <summary>
        /// Order matters. A non-empty include list accepts only the aliases it names and ignores
        /// the exclude list. Otherwise a non-empty exclude list rejects only the aliases it names,
        /// and a blank alias is always accepted. With both lists empty, every chunk is accepted.
        /// </summary>
        public virtual bool AcceptsChunk(SurfaceChunkInfo chunk)
        {
            var alias = chunk.Alias;

            if (m_whiteList.Count > 0)
            { return m_whiteList.Contains(alias); }

            if (m_blackList.Count > 0)
            {
                if (string.IsNullOrWhiteSpace(alias))
                { return true; }

                return !m_blackList.Contains(alias);
            }
            return true;
        }

        public virtual double GetWeightMultiplier(SurfaceGenerator gen)
        {
            // Position of the most recent zone that used this info, or -1 if none has.
            var lastBiomeIndex = gen.LastZones.LastIndex(t => t.ZoneInfo == this);
            var numOfLastBiomes = gen.LastZones.Count();

            if (numOfLastBiomes == 0) //No zone placed so far
            { return 1.0d; }

            // A kind not yet placed gains weight as more zones go down: after 5 zones it gets 1.2,
            // after 8 zones 1.5.
            if (RegularPlacement)
            {
                if (lastBiomeIndex == -1) //Zone not been placed yet
                {
                    if (numOfLastBiomes <= 3)
                    { return 1.0d; }

                    //Increase chance by 10% for each zone placed beyond the third.
                    return 1.0d + (numOfLastBiomes - 3) * 0.1;
                }
            }

            if (AvoidClustering)
            {
                // Applies only when one of the last three placed zones is of this kind.
                if (lastBiomeIndex >= 0 && lastBiomeIndex >= numOfLastBiomes - 3) //Zone was among the last 3 placed zones
                {
                    var diff = numOfLastBiomes - lastBiomeIndex;
                    // diff is 1 for the latest zone, 2 for the one before and 3 for the one before
                    // that, giving multipliers of about 0.01, 0.34 and 0.67.
                    return 1.0d - (4 - diff) * 0.33;
                }
            }

            return 1.0d;
        }

        /// <summary>
        /// Reads every setting, falling back to its default when the XML has no value. The defaults
        /// are avoid clustering and regular placement on, weight 1.0, both widths 0.1, Dirt as
        /// standard tile and at most one zone.
        /// </summary>
        public virtual void Load(XmlNode node)
        {
            AvoidClustering = node.ReadBool("AvoidClustering", true);
            RegularPlacement = node.ReadBool("RegularPlacement", true);

            Weight = node.ReadDouble("Weight", 1.0d);
            MinWidthPercent = node.ReadDouble("MinWidth", 0.1);
            MaxWidthPercent = node.ReadDouble("MaxWidth", 0.1);

            StandardTile = node.ReadEnum<TileType>("StandardTile", TileType.Dirt);

            MaxNum = node.ReadInt("MaxNum", 1);

            m_whiteList = new HashSet<string>();
            
            // Include and Exclude are comma-separated alias lists. Empty pieces are dropped and
            // each name is trimmed, so "a, b" yields a and b.
            var includes = node.ReadString("Include", string.Empty);
            if (!string.IsNullOrWhiteSpace(includes))
            {
                var l = includes.Split(StringSplitOptions.RemoveEmptyEntries, ',');
                foreach (var item in l)
                { m_whiteList.Add(item.Trim()); }
            }

            m_blackList = new HashSet<string>();
            var excludes = node.ReadString("Exclude", string.Empty);
            if (!string.IsNullOrWhiteSpace(excludes))
            {
                var l = excludes.Split(StringSplitOptions.RemoveEmptyEntries, ',');
                foreach (var item in l)
                { m_blackList.Add(item.Trim()); }
            }
        }

        /// <summary>
        /// Appends the exclude and include aliases, each under its header and one tab deeper, after
        /// the printable properties, and drops the final newline.
        /// </summary>
        public string ToString(int indentLevel)
        {
            var result = this.GetPrintValues(indentLevel);

            var sb = new StringBuilder();
            sb.AppendLine(new string('\t', indentLevel), "BlackList:");
            foreach (var item in m_blackList)
            {
                sb.Append('\t', indentLevel+1);
                sb.AppendLine(item);
            }

            sb.AppendLine(new string('\t', indentLevel), "WhiteList:");
            foreach (var item in m_whiteList)
            {
                sb.Append('\t', indentLevel+1);
                sb.AppendLine(item);
            }

            sb.RemoveLast(Environment.NewLine.Length); //Remove last newline

            return result + sb;
        }
    }
}
