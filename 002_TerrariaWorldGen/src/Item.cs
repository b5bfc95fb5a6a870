namespace TerrariaWorldGen
{
    /// <summary>
    /// Represents an item in the game.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Item"/> class.
        /// </summary>
        /// <param name="name">A value that identifies the name of the <see cref="Item"/> instance.</param>
        public Item(string name)
        {
            Name = name;
            // Without an explicit size the stack holds a single item. StackSize is a byte, so it
            // is limited to 255.
            StackSize = 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Item"/> class.
        /// </summary>
        /// <param name="name">A value that identifies the name of the <see cref="Item"/> instance.</param>
        /// <param name="stackSize">The stack size of the <see cref="Item"/>.</param>
        public Item(string name, byte stackSize)
        {
            Name = name;
            StackSize = stackSize;
        }

        /// <summary>
        /// Gets or sets the name of the <see cref="Item"/> instance.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the stack size of the <see cref="Item"/> instance.
        /// </summary>
        public byte StackSize { get; set; }
    }
}
