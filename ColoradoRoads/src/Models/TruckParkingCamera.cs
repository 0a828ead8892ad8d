using System.Collections.Generic;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;

namespace CRoadsModels.Models
{
    /// <summary>
    /// A truck parking camera shown among the trucker notices; its details open like any
    /// notification's.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TruckParkingCamera : RoadConditionNotification
    {
        public override string Title => "Truck Parking Camera";

        /// <summary>
        /// The markers for the truck parking camera notification with the given id.
        /// </summary>
        public static List<TruckParkingCamera> CreateParkingMarkerList(int id)
        {
            return new List<TruckParkingCamera> { new TruckParkingCamera { Id = id } };
        }
    }
}
