/*
 * Stores a sign's position and text and serializes them as a length-prefixed string followed by
 * two Int32 coordinates; Read must consume the fields in exactly the order Write emits them.
 */
using System.IO;


namespace TerrariaWorldGen.MapElements
{
    public sealed class Sign
    {
        #region Ctor

        /// <summary>
        /// Parameterless so that Read can create an instance and then fill the private setters.
        /// </summary>
        private Sign()
        {
        }

        public Sign(int posX, int posY, string text)
        {
            PosX = posX;
            PosY = posY;
            Text = text;
        }
        #endregion

        #region Properties

        public int PosX
        {
            get;
            private set;
        }

        public int PosY
        {
            get;
            private set;
        }

        public string Text
        {
            get;
            set;
        }
        #endregion

        #region Methods

        public static Sign Read(BinaryReader reader)
        {
            var sign = new Sign();

            sign.Text = reader.ReadString();
            sign.PosX = reader.ReadInt32();
            sign.PosY = reader.ReadInt32();

            return sign;
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(Text);
            writer.Write(PosX);
            writer.Write(PosY);
        }
        #endregion
    }
}
