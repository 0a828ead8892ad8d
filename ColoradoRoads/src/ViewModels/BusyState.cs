/*
 * Defines three busy states, None, Load and Reload, as an enum.
 */
namespace ColoradoRoads.ViewModels
{
	public enum BusyState
	{
		None,
		Load,
		Reload
	}
}
