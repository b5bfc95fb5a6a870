/*
 * Zone settings for deserts. Load reads a depth factor from XML on top of the common settings, and
 * Make hands it to each desert zone it creates.
 */
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class DesertZoneInfo : SurfaceZoneInfo
    {
        public override string Name
        {
            get { return "Desert"; }
        }

        public double DepthFactor
        { get; protected set; }

        public override SurfaceZone Make(SurfaceGenerator gen, int x, int y, int w, int h)
        {
            // The initializer runs after the SpecialGroundZone constructor has set 0.6, so the
            // loaded factor replaces that default.
            return new DesertZone(this, gen, x, y, w, h)
            {
                DepthFactor = DepthFactor
            };
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);

            DepthFactor = node.ReadDouble("DepthFactor", 0.4);
            // The factor is passed through Limit(0.0, 1.0), after a default of 0.4 when the XML
            // has none.
            DepthFactor = DepthFactor.Limit(0.0d, 1.0d);
        }
        
        public static DesertZoneInfo GetNewInstance()
        {
            return new DesertZoneInfo();
        }
    }
}
