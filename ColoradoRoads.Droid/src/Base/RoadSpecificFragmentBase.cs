/*
 * Abstract fragment base over BaseFragment for ViewModelBase view models; it adds no members.
 */
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Base
{
    public abstract class RoadSpecificFragmentBase<TViewModel> : BaseFragment<TViewModel> where TViewModel : ViewModelBase
    {
         
    }
}
