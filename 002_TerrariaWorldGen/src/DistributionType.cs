namespace TerrariaWorldGen {
	/// <summary>
	/// How a random value is spread between its bounds; map definitions name these.
	/// </summary>
	public enum DistributionType {
		NoPreference,
		PreferExtremeValues,
		PreferLargeValues,
		PreferMediumValues,
		PreferSmallValues
	}
}
