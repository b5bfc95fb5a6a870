using System;

namespace TerrariaWorldGen {
	/// <summary>
	/// Provides the source of random numbers that the generation draws from.
	/// </summary>
	public interface IRandomProvider {
		/// <summary>
		/// Gets the random number generator.
		/// </summary>
		Random Random { get; }
	}
}
