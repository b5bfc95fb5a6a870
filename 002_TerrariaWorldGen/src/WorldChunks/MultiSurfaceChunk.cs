using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks {
	/// <summary>
	/// A basicsurface made out of multiple ones
	/// </summary>
	public class MultiSurfaceChunk : SurfaceChunk {

		/// <summary>
		/// The chunks that make up this one
		/// </summary>
		private readonly List<SurfaceChunk> m_chunks;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSurfaceChunk" /> class.
		/// </summary>
		/// <param name="gen">The genenerator.</param>
		public MultiSurfaceChunk(SurfaceGenerator gen) : base(gen) {
			m_chunks = new List<SurfaceChunk>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSurfaceChunk"/> class.
		/// </summary>
		/// <param name="gen">The generator.</param>
		/// <param name="chunks">The chunks.</param>
		public MultiSurfaceChunk(SurfaceGenerator gen, IEnumerable<SurfaceChunk> chunks) : this(gen) {
			m_chunks.AddRange(chunks);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSurfaceChunk"/> class.
		/// </summary>
		/// <param name="gen">The gen.</param>
		/// <param name="chunks">The chunks.</param>
		public MultiSurfaceChunk(SurfaceGenerator gen, params SurfaceChunk[] chunks) : this(gen) {
			m_chunks.AddRange(chunks);
		}

		/// <summary>
		/// Adds the specified chunk.
		/// </summary>
		/// <param name="chunk">The chunk.</param>
		public void Add(SurfaceChunk chunk) {
			m_chunks.Add(chunk);
		}
		/// <summary>
		/// Add the specified chunkss.
		/// </summary>
		/// <param name="chunks">The chunks.</param>
		public void Add(params SurfaceChunk[] chunks) {
			m_chunks.AddRange(chunks);
		}

		/// <summary>
		/// Inverts the chunk order.
		/// </summary>
		public void InvertChunkOrder() {
			m_chunks.Reverse();
		}

		/// <summary>
		/// Gets the name of the chunk type
		/// </summary>
		public override string Name {
			get { return "Multi surface chunk"; }
		}
		public override string ToString(int indentLevel) {
			string indent = new string('\t', indentLevel);
			string result = cope.Helper.ObjectExt.GetPrintValues(this, indentLevel);
			StringBuilder builder = new StringBuilder();
			builder.AppendLine(indent, "Children:");

			foreach (var child in m_chunks) {
				builder.AppendLine(child.ToString(indentLevel + 1));
			}
			// Drops the trailing character left by the last AppendLine.
			builder.RemoveLast(1);

			return result + builder;
		}

		/// <summary>
		/// Chunks are laid left to right, each one starting at the previous right edge height, so
		/// the seams stay continuous.
		/// </summary>
		public override void Generate(TerrariaWorld world, int leftLimitX, int startY) {
			int leftSurfaceY = LeftSurfaceY;
			int currLeftX = leftLimitX;

			foreach (SurfaceChunk chunk in m_chunks) {
				chunk.LeftSurfaceY = leftSurfaceY;
				chunk.Generate(world, currLeftX, startY);
				// Relies on each chunk's Width matching the columns it actually filled.
				currLeftX += chunk.Width;
				leftSurfaceY = chunk.RightSurfaceY;
			}

			// The composite's right edge is the last child's; with no children it equals
			// LeftSurfaceY.
			RightSurfaceY = leftSurfaceY;
		}

	}
}
