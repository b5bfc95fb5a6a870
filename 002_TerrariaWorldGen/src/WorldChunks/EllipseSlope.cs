/*
 * Builds a hill or dip whose profile follows an ellipse, filling one column at a time from startY
 * down to a height computed per column. It then sets RightSurfaceY so the next chunk starts at the
 * new surface level.
 */
using System.Diagnostics.CodeAnalysis;
using cope;

namespace TerrariaWorldGen.WorldChunks {
	/// <summary>
	/// A slope based upon an ellipse's formula
	/// </summary>
	internal class EllipseSlope : SurfaceChunk {
		/// <summary>
		/// Uphill keeps the size in Height with zero Depth, downhill the reverse; IsUpHill reads
		/// this back, so an uphill slope of height 0 counts as downhill.
		/// </summary>
		public EllipseSlope(SurfaceGenerator gen, int width, int height, bool upHill)
			: base(gen, width, upHill ? height : 0, upHill ? 0 : height) {
		}

		public override string Name {
			get { return "Ellipse slope"; }
		}

		[PrintValue]
		public bool IsUpHill {
			get { return Height > 0; }
		}

		public override void Generate(TerrariaWorld world, int leftLimitX, int startY) {
			int chunkHeight = IsUpHill ? Height : Depth;
			double a = Width;
			double b = chunkHeight;

			if (IsUpHill) {
				for (int x = 0; x < Width; x++) {
					int height = (int) (b - System.Math.Round(MathUtil.Ellipse(x, a, b)));
					// yUpSize counts the rows from startY to the left surface; subtracting height
					// shortens the filled column.
					int yUpSize = LeftSurfaceY - startY;

					if(OverrideExistingBlocks) {
						world.Fill(leftLimitX + x, startY, 1, yUpSize - height, TileType);
					} else {
						world.FillIfEmpty(leftLimitX + x, startY, 1, yUpSize - height, TileType);
					}
				}
				// Y grows downward, so uphill moves the right edge up by chunkHeight rows.
				RightSurfaceY = LeftSurfaceY - chunkHeight;
			} else {
				for (int x = 0; x < Width; x++) {
					// The sign flip makes the fill count yUpSize plus b minus the rounded ellipse
					// value, lengthening the column.
					int height = (int) -(b - System.Math.Round(MathUtil.Ellipse(x, a, b)));
					int yUpSize = LeftSurfaceY - startY;
					if(OverrideExistingBlocks) {
						world.Fill(leftLimitX + x, startY, 1, yUpSize - height, TileType);
					} else {
						world.FillIfEmpty(leftLimitX + x, startY, 1, yUpSize - height, TileType);
					}
				}
				RightSurfaceY = LeftSurfaceY + chunkHeight;
			}
		}
	}
}
