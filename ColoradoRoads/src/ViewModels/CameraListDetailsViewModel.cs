/*
 * Copies the camera it was opened with into its bindable title, image address and description.
 * Nothing is fetched from the server, so the screen is filled as soon as Start runs the load.
 */
using System.Threading.Tasks;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    /// <summary>
    /// One camera of the cameras list: its title, image and description.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class CameraListDetailsViewModel : ViewModelBase<CameraListItemModel>
    {
        private string _imageUrl;
        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // Equal strings, or two nulls, raise no change event.
                if (string.Equals(_imageUrl, value))
                    return;
                _imageUrl = value;
                RaisePropertyChanged(nameof(ImageUrl));
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value))
                    return;
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        protected override Task ObtainAndPrepareDataAsync()
        {
            // With no camera passed in, the three values stay null.
            if (InitData != null)
            {
                Title = InitData.Title;
                ImageUrl = InitData.ImageUrl;
                Description = InitData.Description;
            }

            // The task is already complete, so the busy state that the base sets around loading
            // clears at once.
            return Task.CompletedTask;
        }
    }
}
