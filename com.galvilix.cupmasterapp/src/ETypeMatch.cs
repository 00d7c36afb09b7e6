namespace com.galvilix.cupmasterapp
{
	/// <summary>
	/// The three tabs of a league, one for each Fixture filter.
	/// </summary>
	public enum ETypeMatch
	{
		NotStarted,
		Active,
		Finished
	}
}
