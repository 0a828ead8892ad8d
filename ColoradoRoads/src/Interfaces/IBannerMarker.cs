namespace ColoradoRoads.Interfaces
{
    /// <summary>
    /// Marks an item that a list may show, a data row or a banner between the rows.
    /// </summary>
    public interface IBannerMarker
    {
    }
}
