/*
 * Grassland settings read from XML, with defaults when an entry is missing. GrassLandZone uses
 * them to roll grass and surface objects. The XML names differ from the property names, for
 * example GrassChance feeds ChanceForGrass.
 */
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class GrassLandZoneInfo : SurfaceZoneInfo
    {
        public override string Name
        {
            get { return "Grassland"; }
        }

        [PrintValue]
        public double ChanceForGrass
        { get; protected set; }

        [PrintValue]
        public double ChanceForVerticalGrass
        { get; protected set; }

        /// <summary>
        /// Chance for a grass top that gets no tree to get a flower, mushroom or grass plant. It is
        /// added on top of the tree chance in the same draw.
        /// </summary>
        [PrintValue]
        public double ChanceForDetails
        { get; protected set; }

        /// <summary>
        /// Together with ChanceForFlowers it splits the detail draw; whatever is left over after
        /// both becomes a grass plant.
        /// </summary>
        [PrintValue]
        public double ChanceForMushrooms
        { get; protected set; }

        [PrintValue]
        public double ChanceForFlowers
        { get; protected set; }

        [PrintValue]
        public double ChanceForTrees
        { get; protected set; }

        /// <summary>
        /// Each zone keeps a reference to this info and reads its chances while generating.
        /// </summary>
        public override SurfaceZone Make(SurfaceGenerator gen, int x, int y, int w, int h)
        {
            return new GrassLandZone(this, gen, x, y, w, h);
        }
        
        public static GrassLandZoneInfo GetNewInstance()
        {
            return new GrassLandZoneInfo();
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);

            // Defaults: 0.95 grass, 0.2 vertical grass, 0.7 details, 0.3 flowers, 0.02 mushrooms
            // and 0.05 trees.
            ChanceForGrass = node.ReadDouble("GrassChance", 0.95);
            ChanceForVerticalGrass = node.ReadDouble("VerticalGrassChance", 0.2);
            ChanceForDetails = node.ReadDouble("DetailChance", 0.7);
            ChanceForFlowers = node.ReadDouble("FlowerChance", 0.3);
            ChanceForMushrooms = node.ReadDouble("MushroomChance", 0.02);
            ChanceForTrees = node.ReadDouble("TreeChance", 0.05);
        }
    }
}
