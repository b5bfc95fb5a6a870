/*
 * Jungle settings read from XML. JungleZone uses them to roll grass and objects, and Make hands
 * the depth factor to each jungle zone it creates.
 */
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class JungleZoneInfo : SurfaceZoneInfo
    {
        public override string Name
        {
            get { return "Jungle"; }
        }

        [PrintValue]
        public double ChanceForGrass
        { get; protected set; }

        [PrintValue]
        public double ChanceForVerticalGrass
        { get; protected set; }

        /// <summary>
        /// Chance for an uncovered jungle-grass top without a tree to get a flower or plant.
        /// </summary>
        [PrintValue]
        public double ChanceForDetails
        { get; protected set; }

        [PrintValue]
        public double ChanceForFlowers
        { get; protected set; }

        [PrintValue]
        public double ChanceForTrees
        { get; protected set; }

        /// <summary>
        /// Controls how deep the mud reaches below the surface in
        /// SpecialGroundZone.GenerateSurface.
        /// </summary>
        [PrintValue]
        public double DepthFactor
        { get; protected set; }

        public override SurfaceZone Make(SurfaceGenerator gen, int x, int y, int w, int h)
        {
            // The initializer runs after the SpecialGroundZone constructor, so the loaded
            // DepthFactor replaces its default of 0.6.
            return new JungleZone(this, gen, x, y, w, h)
            {
                DepthFactor = DepthFactor
            };
        }
        
        public static JungleZoneInfo GetNewInstance()
        {
            return new JungleZoneInfo();
        }
        
        public override void Load(XmlNode node)
        {
            base.Load(node);

            ChanceForGrass = node.ReadDouble("GrassChance", 0.95);
            ChanceForVerticalGrass = node.ReadDouble("VerticalGrassChance", 0.2);
            ChanceForDetails = node.ReadDouble("DetailChance", 0.7);
            ChanceForFlowers = node.ReadDouble("FlowerChance", 0.3);
            ChanceForTrees = node.ReadDouble("TreeChance", 0.05);
            
            // Unlike the other chances, this default of 0.4 is used for the mud depth rather than
            // for a roll.
            DepthFactor = node.ReadDouble("DepthFactor", 0.4);
        }
    }
}
