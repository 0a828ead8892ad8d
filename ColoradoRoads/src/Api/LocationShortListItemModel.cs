/*
 * Data model pairing a numeric identifier with a display name, and it implements IBannerMarker.
 */
using ColoradoRoads.Interfaces;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
  [Preserve(AllMembers = true)]
  public class LocationShortListItemModel : IBannerMarker
  {
    #region Ctor

    #endregion

    #region Properties
    public int Id { get; set; }

    public string Name { get; set; }

    #endregion

    #region Public Methods
    #endregion
  }
}
