/*
 * Plain holder for a speed string and an integer level.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
	public class Direct
	{
		public Direct ()
		{
		}
		public string Speed {get;set;}
		public int Level {get;set;}	
	}
}
