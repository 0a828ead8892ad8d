/*
 * Notification model whose Date, Title and Description properties read and write private string
 * fields, with a banner subclass that adds nothing.
 */
using ColoradoRoads.Api.Redesigned;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json.Converters;

namespace ColoradoRoads.Api
{
    [Preserve(AllMembers = true)]
    public class BRINODEXNewItemModel : Models.RoadConditionNotification
    {
        public BRINODEXNewItemModel()
        {
        }

        /// <summary>
        /// The banner subclass inherits this value, so both types report the same type string.
        /// </summary>
        public override string Type => "cdotnew";

        public string Date { get => date; set => date = value; }

        public override string Title { get => title; set => title = value; }

        public override string Description { get => description; set => description = value; }

        /// <summary>
        /// Backing fields for the three text properties.
        /// </summary>
        private string title;
        private string description;
        private string date;
    }

    /// <summary>
    /// Only the runtime type differs from the parent; members and behaviour are identical.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class BRINODEXNewItemBannerModel : BRINODEXNewItemModel
    {
        public BRINODEXNewItemBannerModel()
        {
        }
    }
}
