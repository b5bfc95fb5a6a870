/*
 * Base for one surface zone, a rectangle of columns and rows with the settings info and the
 * generator that created it. Subclasses put their terrain into GenerateSurface.
 * ToString(indentLevel) lists the printable bounds followed by the zone info's own text.
 */
using System;
using System.Linq;
using System.Text;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    public abstract class SurfaceZone
    {
        public SurfaceGenerator WorldGen
        { get; protected set; }

        [PrintValue]
        public int LeftX
        { get; protected set; }
        
        [PrintValue]
        public int RightX
        { get; protected set; }

        [PrintValue]
        public int LowerY
        { get; protected set; }

        [PrintValue]
        public int UpperY
        { get; protected set; }

        public SurfaceZoneInfo ZoneInfo
        { get; protected set; }

        public abstract void GenerateSurface(TerrariaWorld world);

        /// <summary>
        /// Bounds come from position and size: x = 100, w = 50 gives LeftX 100 and RightX 150, and
        /// y = 20, h = 80 gives UpperY 20 and LowerY 100.
        /// </summary>
        protected SurfaceZone(SurfaceZoneInfo zoneInfo, SurfaceGenerator generator, int x, int y, int w, int h)
        { 
            ZoneInfo = zoneInfo;
            WorldGen = generator;
            
            LeftX = x;
            RightX = x + w;
            LowerY = y + h;
            UpperY = y;
        }

        /// <summary>
        /// Starts with the PrintValue-tagged properties, then a ZoneInfo header and the info's text
        /// one indentation level deeper.
        /// </summary>
        public string ToString(int indentLevel)
        {
            var result = this.GetPrintValues(indentLevel);

            var sb = new StringBuilder();
            sb.AppendLine(new string('\t', indentLevel), "ZoneInfo:");
            sb.AppendLine(ZoneInfo.ToString(indentLevel + 1));

            sb.RemoveLast(Environment.NewLine.Length); //Remove last newline

            return result + sb;
        }
    }
}
