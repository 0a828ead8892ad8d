using MvvmCross.Core.ViewModels;

namespace ColoradoRoads
{
    /// <summary>
    /// Interface used for controlling initialization of viewmodels.
    /// 
    /// TInit is the type used for the extra data passed into
    /// a viewmodel when it is shown.
    /// </summary>
    public interface IInitViewModel<in TInit>
    {
        /// <summary>
        /// First point of contact. Typically: call RealInit
        /// </summary>
        void Init(string parameter);

        /// <summary>
        /// Hook for overriding to control non-view initialization.
        /// </summary>
        void RealInit(TInit parameter);
    }
}
