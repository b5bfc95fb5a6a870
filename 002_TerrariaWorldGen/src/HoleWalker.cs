/*
 * Declares an empty class with no fields, methods or behaviour.
 */
namespace TerrariaWorldGen
{
    class HoleWalker
    {
    }
}
