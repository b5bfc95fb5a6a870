/*
 * Describes random slope chunks: each chunk picks uphill or downhill at random and hands the size
 * and tile type to a SlopeSelector configured from the same XML node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks {
	public class RandomSlopeInfo : SurfaceChunkInfo {
		protected readonly SlopeSelector m_slopeSelector;
		protected RandomSlopeInfo() {
			MinWidth = 10;
			MaxWidth = 35;
			MinHeight = 5;
			MaxHeight = 25;
			MinDepth = 5;
			MaxDepth = 25;

			m_slopeSelector = new SlopeSelector();
		}

		/// <summary>
		/// Gets the name of the chunk.
		/// </summary>
		public override string Name {
			get {
				return "Random slope";
			}
		}

		public override void Load(XmlNode n) {
			base.Load(n);
			m_slopeSelector.Load(n);
		}

		public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth) {
			bool uphill = RandomExt.NextBool(gen.Random);
			// A zero height forces downhill and a zero depth forces uphill; if both are zero, the
			// height check wins.
			if (height == 0) {
				uphill = false;
			} else if (depth == 0) {
				uphill = true;
			}

			// Only the size matching the chosen direction is passed as the slope's magnitude.
			return m_slopeSelector.MakeSlope(gen, width, uphill ? height : depth, uphill, TileType);
		}

		public static RandomSlopeInfo GetNewInstance() {
			return new RandomSlopeInfo();
		}
	}
}
