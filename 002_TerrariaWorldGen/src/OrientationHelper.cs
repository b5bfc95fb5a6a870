using System;
using System.Diagnostics.CodeAnalysis;

namespace TerrariaWorldGen {
	/// <summary>
	/// Provides extensions to <see cref="Orientation"/>.
	/// </summary>
	public static class OrientationHelper {
		/// <summary>
		/// Gets the next orientation, turning clockwise.
		/// </summary>
		/// <param name="o">The orientation.</param>
		/// <returns>The next orientation.</returns>
		/// <exception cref="System.Exception">Unknown direction: " + o</exception>
		public static Orientation GetNextClockwise(this Orientation o) {
			// Any value outside the four directions throws rather than wrapping around.
			switch (o) {
				case Orientation.Down:
					return Orientation.Left;
				case Orientation.Left:
					return Orientation.Up;
				case Orientation.Right:
					return Orientation.Down;
				case Orientation.Up:
					return Orientation.Right;
				default:
					throw new Exception("Unknown direction: " + o);
			}
		}

		/// <summary>
		/// Gets the next orientation, turning anticlockwise.
		/// </summary>
		/// <param name="o">The orientation.</param>
		/// <returns>The next orientation.</returns>
		/// <exception cref="System.Exception">Unknown direction: " + o</exception>
		public static Orientation GetNextAntiClockwise(this Orientation o) {
			switch (o) {
				case Orientation.Down:
					return Orientation.Right;
				case Orientation.Left:
					return Orientation.Down;
				case Orientation.Right:
					return Orientation.Up;
				case Orientation.Up:
					return Orientation.Left;
				default:
					throw new Exception("Unknown direction: " + o);
			}
		}

		/// <summary>
		/// Gets the opposite orientation of the given one.
		/// </summary>
		/// <param name="o">The orientation.</param>
		/// <returns>The opposite orientation.</returns>
		/// <exception cref="System.Exception">Unknown direction: " + o</exception>
		public static Orientation GetOpposite(this Orientation o) {
			switch (o) {
				case Orientation.Down:
					return Orientation.Up;
				case Orientation.Left:
					return Orientation.Right;
				case Orientation.Right:
					return Orientation.Left;
				case Orientation.Up:
					return Orientation.Down;
				default:
					throw new Exception("Unknown direction: " + o);
			}
		}

	}
}
