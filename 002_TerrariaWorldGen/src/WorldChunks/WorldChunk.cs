/*
 * Provides a generic base for generated world pieces and a composite that runs several pieces side
 * by side. Each piece carries width, height and depth, a reference to its generator, an override
 * flag and a printable name. A caller generates a chunk by passing the world, the left x to start
 * at and a start y, and the composite forwards these to each child, advancing x by each child's
 * Width.
 */
#define LOG_ON
using System.Collections.Generic;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    public abstract class WorldChunk<TGenerator>
    {
        #region Ctor

        protected WorldChunk(TGenerator gen, int width, int height, int depth)
        {
            Width = width;
            Height = height;
            Depth = depth;
            WorldGen = gen;
        }

        /// <summary>
        /// Leaves Width, Height and Depth at 0; MultiChunk uses this constructor and never sets
        /// them, so its Width is not the sum of its children's widths.
        /// </summary>
        protected WorldChunk(TGenerator gen)
        {
            WorldGen = gen;
        }

        #endregion

        #region Properties

        [PrintValue]
        public int Width
        {
            get;
            protected set;
        }

        [PrintValue]
        public int Height
        {
            get;
            protected set;
        }

        [PrintValue]
        public int Depth
        {
            get;
            protected set;
        }

        public TGenerator WorldGen
        {
            get;
            private set;
        }
        #endregion

        #region Methods

        #region Generate

        [PrintValue]
        public bool OverrideExistingBlocks
        {
            get;
            set;
        }

        [PrintValue]
        public abstract string Name
        {
            get;
        }
        /// <summary>
        /// Builds the text through the GetPrintValues helper at the given indent; MultiChunk
        /// extends it with its children's text.
        /// </summary>
        public virtual string ToString(int indentLevel)
        {
            return this.GetPrintValues(indentLevel);
        }

        /// <summary>
        /// leftLimitX is the leftmost column the chunk may use and startY its base row;
        /// SurfaceGenerator passes CurrentX and SurfaceLevel.
        /// </summary>
        public abstract void Generate(TerrariaWorld world, int leftLimitX, int startY);
        #endregion

        #endregion
    }

    public class MultiChunk<TGenerator> : WorldChunk<TGenerator>
    {
        #region Fields

        private readonly List<WorldChunk<TGenerator>> m_chunks;
        #endregion

        #region Ctor

        public MultiChunk(TGenerator gen)
            : base(gen)
        {
            m_chunks = new List<WorldChunk<TGenerator>>();
        }

        public MultiChunk(TGenerator gen, IEnumerable<WorldChunk<TGenerator>> chunks)
            : this(gen)
        {
            m_chunks.AddRange(chunks);
        }

        public MultiChunk(TGenerator gen, params WorldChunk<TGenerator>[] chunks)
            : this(gen)
        {
            m_chunks.AddRange(chunks);
        }
        #endregion

        #region Methods

        public void Add(WorldChunk<TGenerator> chunk)
        {
            m_chunks.Add(chunk);
        }

        public void Add(params WorldChunk<TGenerator>[] chunks)
        {
            m_chunks.AddRange(chunks);
        }

        #region Properties

        public override string Name
        {
            get
            {
                return "Multi chunk";
            }
        }
        #endregion

        public override string ToString(int indentLevel)
        {
            // The chunk's own values come first, then each child's text one indent level deeper,
            // in insertion order.
            string result = this.GetPrintValues(indentLevel);

            var sb = new System.Text.StringBuilder();

            foreach (var chunk in m_chunks)
            {
                sb.Append(chunk.ToString(indentLevel + 1));
            }
            return result + sb;
        }

        public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
        {
            // All children share startY and are laid out left to right; for example, widths 5 and
            // 8 starting at 100 begin at columns 100 and 105.
            int curX = leftLimitX;
            foreach (var chunk in m_chunks)
            {
                chunk.Generate(world, curX, startY);
                curX += chunk.Width;
            }
        }
        #endregion
    }
}
