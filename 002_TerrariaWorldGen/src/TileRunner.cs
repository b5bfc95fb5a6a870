/*
 * Walks a point through the world from a start cell, applying TileAction to every unreserved tile
 * inside a ragged diamond around it at each stop. The bounding box shrinks as steps run out, the
 * heading drifts randomly and is clamped, and already active tiles are left alone unless
 * OverrideTiles is set. TileAction must be assigned before Generate reaches a tile that qualifies.
 */
using System;
using TerrariaWorldGen.MapElements;
using cope;
using cope.Helper;

namespace TerrariaWorldGen {
	internal class TileRunner {
		/// <summary>
		/// MinX is never set here, so it stays 0; MaxX and MaxY are the last valid indices.
		/// </summary>
		public TileRunner(WorldGenerator gen) {
			WorldGen = gen;
			MaxX = gen.WorldWidth - 1;
			MaxY = gen.WorldHeight - 1;
			MinY = 0;
		}

		private WorldGenerator WorldGen { get; set; }

		[PrintValue]
		public bool OverrideTiles { get; set; }
		[PrintValue]
		public Action<TerrariaWorld.Tile> TileAction { get; set; }

		[PrintValue]
		public int MaxX { get; set; }
		[PrintValue]
		public int MinX { get; set; }
		[PrintValue]
		public int MaxY { get; set; }
		[PrintValue]
		public int MinY { get; set; }

		public void Generate(TerrariaWorld world, int startX, int startY, double strength, int steps) {
			double dirX = RandomExt.NextDouble(WorldGen.Random, -1, 1);
			double dirY = RandomExt.NextDouble(WorldGen.Random, -1, 1);
			Generate(world, startX, startY, strength, steps, dirX, dirY);
		}

		public void Generate(TerrariaWorld world, int startX, int startY, double strength, int steps, double speedX, double speedY) {
			double posX = startX;
			double posY = startY;

			double moveX = speedX;
			double moveY = speedY;

			double currStrength;
			int innerSteps = steps;
			do {
				// With strength 10 and steps 5 the first pass uses 10, then innerSteps drops to 4,
				// giving 8 on the next pass.
				currStrength = strength * ((double)innerSteps / steps);

				innerSteps--;
				int startPosX = (int) Math.Max(posX - currStrength * 0.5, MinX);
				int endPosX = (int) Math.Min(posX + currStrength * 0.5, MaxX);
				int startPosY = (int) Math.Max(posY - currStrength * 0.5, MinY);
				int endPosY = (int) Math.Min(posY + currStrength * 0.5, MaxY);

				// Both loops stop before the end bound, so column MaxX and row MaxY are never
				// visited.
				for (int x = startPosX; x < endPosX; x++) {
					for (int y = startPosY; y < endPosY; y++) {
						if (world.Tiles[x, y].Reserved) {
							continue;
						}
						double distX = Math.Abs(x - posX);
						double distY = Math.Abs(y - posY);
						double randomEdge = RandomExt.NextDouble(WorldGen.Random, -0.15, 0.15);
						if (distX + distY < strength * 0.5 * (1 + randomEdge)) {
							bool allowed = OverrideTiles || !world.Tiles[x, y].Active;

							if (allowed) {
								TileAction(world.Tiles[x, y]);
							}
						}
					}
				}

				// Moves once per 50 units of current strength, rounded up, and each move uses a
				// step; currStrength 120 gives three moves and three more steps used.
				for (double i = currStrength; i > 0; i -= 50) {
					posX += moveX;
					posY += moveY;
					innerSteps--;
					moveX += RandomExt.NextDouble(WorldGen.Random, -0.15, 0.15);
					moveY += RandomExt.NextDouble(WorldGen.Random, -0.15, 0.15);
				}
				moveX = MathUtil.Limit(moveX, -1, 1);
				moveY = MathUtil.Limit(moveY, -1, 1);
			} while (currStrength >0 && innerSteps >0);
		}

	}
}
