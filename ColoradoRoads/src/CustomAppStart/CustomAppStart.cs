using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;

namespace ColoradoRoads.CustomAppStart
{
    /// <summary>
    /// The first screen the app shows: the I-70 travel info.
    /// </summary>
    public class CustomAppStart : MvxNavigatingObject, IMvxAppStart
    {
        public void Start(object hint = null)
        {
            ShowViewModel<I70ContainerViewModel>();
        }
    }
}
