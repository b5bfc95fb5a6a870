/*
 * Holds one chest's tile position and its item list. It reads or writes them in a fixed binary
 * layout: two Int32 coordinates, then 20 item slots, each a stack-size byte followed by a name
 * string only when that size is nonzero. Read and Write mirror each other field by field.
 */
using System.Collections.Generic;
using System.IO;

namespace TerrariaWorldGen.MapElements
{
    public sealed class Chest
    {
        #region Ctor

        private Chest()
        {
            Items = new List<Item>();
        }

        public Chest(int posx, int posy)
            : this()
        {
            PosX = posx;
            PosY = posy;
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

        public List<Item> Items
        {
            get;
            private set;
        }
        #endregion

        #region Methods

        public static Chest Read(BinaryReader reader)
        {
            var chest = new Chest();

            chest.PosX = reader.ReadInt32();
            chest.PosY = reader.ReadInt32();

            // Empty slots are skipped, so Items ends up holding only the filled slots, in slot
            // order.
            for (int i = 0; i < 20; i++)
            {
                var stackSize = reader.ReadByte();
                if (stackSize > 0)
                {
                    var name = reader.ReadString();
                    chest.Items.Add(new Item(name, stackSize));
                }
            }
            return chest;
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(PosX);
            writer.Write(PosY);

            for (int i = 0; i < 20; i++)
            {
                // Slots past the end of Items are written as a single zero size byte, and items
                // past the twentieth are not written.
                if (Items.Count > i)
                {
                    var item = Items[i];

                    writer.Write(item.StackSize);
                    if (item.StackSize > 0)
                        writer.Write(item.Name);
                }
                else
                {
                    writer.Write((byte)0);
                }
            }
        }
        #endregion
    }
}
