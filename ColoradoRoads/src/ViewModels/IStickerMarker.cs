using MvvmCross.Plugins.Json;
using Newtonsoft.Json;
using ColoradoRoads;

namespace ColoradoRoads.ViewModels
{
    [Preserve (AllMembers = true)] //Added to prevent issue on Android with Generic Mx plugins and NewtonSoft.
	public interface IStickerMarker
	{
		/// <summary>
		/// Getter and setter let Newtonsoft.Json both write and restore this state.
		/// </summary>
		Enums.StickerHolderState StickerState {get; set;}
	}
}
