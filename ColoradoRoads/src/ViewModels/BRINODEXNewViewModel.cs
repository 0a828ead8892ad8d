/*
 * View model for one BRINODEXNewItemModel entry. The base class supplies InitData, and
 * ObtainAndPrepareDataAsync copies its icon, date, title and description into four bindable
 * properties. Each setter raises a change notification only when the value differs, so reloading
 * identical data triggers no rebinding.
 */
using System;
using System.Threading.Tasks;
using ColoradoRoads.Api;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
  [Preserve(AllMembers = true)]
  public class BRINODEXNewViewModel : ViewModelBase<BRINODEXNewItemModel>
	{
    string _icon;
    string _date;
    string _header;
    string _details;

    #region Properties

    public override string Title
    {
      get { return "BRINODEX New"; }
    }

    public string Icon
    {
      get { return _icon; }
      set
      {
        // string.Equals compares ordinally and treats two nulls as equal, so setting null twice
        // notifies only once.
        if (string.Equals(_icon, value))
          return;
        _icon = value;
        RaisePropertyChanged("Icon");
      }
    }

    public string Date
    {
      get { return _date; }
      set
      {
        if (string.Equals(_date, value))
          return;
        _date = value;
        RaisePropertyChanged("Date");
      }
    }

    public string Header
    {
      get { return _header; }
      set
      {
        if (string.Equals(_header, value))
          return;
        _header = value;
        RaisePropertyChanged("Header");
      }
    }

    public string Details
    {
      get { return _details; }
      set
      {
        if (string.Equals(_details, value))
          return;
        _details = value;
        RaisePropertyChanged("Details");
      }
    }
    #endregion



    #region Methods

    protected override async Task ObtainAndPrepareDataAsync()
    {
      // Yielding first makes the method return to its caller before any property is set; the
      // copying runs as a later continuation.
      await Task.Yield();

      // With no InitData, all four properties keep whatever values they already had.
      if (InitData != null)
      {
        Icon = InitData.Icon;
        Date = InitData.Date;
        Header = InitData.Title;
        Details = InitData.Description;
      }
    }

    #endregion
  }
}
