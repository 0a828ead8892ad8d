namespace ColoradoRoads.Droid.Interfaces
{
	/// <summary>
	/// Marks a screen whose pager creates view-model fragments; it has no members.
	/// </summary>
	public interface IFragmentCreated
	{
	}
}
