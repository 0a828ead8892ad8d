/*
 * Two view model bases that tie a screen to a road name. CurrentTravelInfoBaseViewModel requires
 * subclasses to supply a fixed name, as I25ContainerViewModel does with "I-25".
 * RoadSpecificViewModelBase instead takes the name from the string the screen is initialised with.
 */
using System;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
  [Preserve(AllMembers = true)]  
  public abstract class CurrentTravelInfoBaseViewModel : ViewModelBase
  {
    #region Ctor
    #endregion

    #region Properties

    public abstract string RoadName { get; }
    #endregion


    #region Public Methods
    #endregion
  }

  [Preserve(AllMembers = true)]
  public class RoadSpecificViewModelBase : ViewModelBase<string>
  {
    #region Fields 

    public string RoadName;

    #endregion

    #region Ctor
    #endregion

    #region Properties

    /// <summary>
    /// Exact, case-sensitive match; reading this before RealInit has set RoadName throws, because
    /// RoadName is still null.
    /// </summary>
    public bool IsI70Road
    {
      get { return RoadName.Equals("I-70"); }
    }
    #endregion


    #region Public Methods

    /// <summary>
    /// The road name is the string the screen is initialised with.
    /// </summary>
    public override void RealInit(string parameter)
    {
      // The base initialisation runs first, and only then is RoadName assigned.
      base.RealInit(parameter);
      RoadName = parameter;
    }

    #endregion
  }

  [Preserve(AllMembers = true)]
  public class I25ContainerViewModel : CurrentTravelInfoBaseViewModel
  {
    public I25ContainerViewModel()
    {
    }

    public override string RoadName { get { return "I-25"; } }

    public override string Title { get { return "I-25 Travel Info"; } }

  }
}
