namespace ColoradoRoads.Enums
{
    /// <summary>
    /// The pages of the common alerts list; the value is passed to it as its init data.
    /// </summary>
    public enum Pages
    {
        RoadConstructions,
        IncidentList,
        RampClosureList,
        MajorEvents,
        CDOTnews,
        CameraList,
        TwitterFeedList
    }
}
