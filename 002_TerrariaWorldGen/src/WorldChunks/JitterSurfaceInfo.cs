/*
 * Describes jittery surface chunks: GetNewInstance gives fixed size ranges, Load reads the jitter
 * settings from XML, each defaulting to 1, and MakeChunk builds a BasicSurface whose up and down
 * chances scale with JitterFactor. Height and depth come from how far the generator's last surface
 * sits from the sky and surface levels.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks {
	public class JitterSurfaceInfo : SurfaceChunkInfo {

		private JitterSurfaceInfo() {
			MinWidth = 1;
			MaxWidth = 100;
			MinHeight = 0;
			MaxHeight = 10;
			MinDepth = 0;
			MaxDepth = 10;
		}

		/// <summary>
		/// Gets the name of the chunk.
		/// </summary>
		public override string Name {
			get { return "Jitter"; }
		}

		[PrintValue]
		public double JitterFactor { get; set; }

		[PrintValue]
		public int MaxJitter { get; protected set; }

		[PrintValue]
		public int MinJitter { get; protected set; }

		public override int GetHeight(SurfaceGenerator gen) {
			// Takes 90% of the room above the last surface; LastSurfaceY 300 and SkyLevel 250 give
			// 50, so 45.
			int height = gen.LastSurfaceY - gen.SkyLevel;
			return (int) (height*0.9);
		}
		public override int GetDepth(SurfaceGenerator gen) {
			int depth = gen.SurfaceLevel - gen.LastSurfaceY;
			return (int) (depth*0.9);
		}

		public override void Load(System.Xml.XmlNode node) {
			base.Load(node);
			JitterFactor = XmlNodeHelper.ReadDouble(node, "JitterFactor", 1);
			MaxJitter = XmlNodeHelper.ReadInt(node, "MaxJitter", 1);
			MinJitter = XmlNodeHelper.ReadInt(node, "MinJitter", 1);
		}

		public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth) {
			var chunk = new BasicSurface(gen, width, height, depth);
			// Scales 0.1 by a random value within 20% of JitterFactor; with factor 1 the chance
			// falls between 0.08 and 0.12.
			chunk.ChanceToGoUp = 0.1 * RandomExt.NextDouble(gen.Random, JitterFactor*.8, JitterFactor*1.2);
			chunk.ChanceToGoDown = 0.1 * RandomExt.NextDouble(gen.Random, JitterFactor*.8, JitterFactor*1.2);
			// Up and down use the same step limits, so the jitter is symmetric.
			chunk.MaximumDown = chunk.MaximumUp = MaxJitter;
			chunk.MinimumDown = chunk.MinimumUp = MinJitter;

			chunk.TileType = TileType;
			chunk.WallType = WallType;
			return chunk;
		}

		public static JitterSurfaceInfo GetNewInstance() {
			return new JitterSurfaceInfo();
		}

	}
}
