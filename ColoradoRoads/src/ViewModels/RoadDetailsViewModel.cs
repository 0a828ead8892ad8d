/*
 * Shows the details of one road notification whose integer id arrives as InitData. The constructor
 * sets InitData to -1 as a "none" marker and creates both commands. ObtainAndPrepareDataAsync
 * fetches and normalises the details only for ids of 0 or more, storing them in DataModel. The map
 * and link commands read DataModel and do nothing while it is null.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using ColoradoRoads.Api;
using ColoradoRoads.Enums;
using ColoradoRoads.Interfaces;
using ColoradoRoads.Messages;
using ColoradoRoads.Models;
using ColoradoRoads.Services;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class RoadDetailsViewModel : ViewModelBase<Int32>
    {
        public RoadDetailsViewModel()
        {
            // If no id is supplied, -1 stays in place and ObtainAndPrepareDataAsync makes no
            // request.
            InitData = -1;

            MapImageClickCommand = new MvxCommand(HandleMapImageClickCommand);
            LinkPressedCommand = new MvxCommand<string>(HandleLinkPressedCommand);
        }

        public override string Title => "Road Details";

        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NotificationDetailsModel _data;
        public NotificationDetailsModel DataModel
        {
            get { return _data; }
            set
            {
                if (Equals(_data, value))
                    return;
                _data = value;
                RaisePropertyChanged("DataModel");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand _mapImageClickCommand;
        public MvxCommand MapImageClickCommand
        {
            get { return _mapImageClickCommand; }
            set
            {
                if (Equals(_mapImageClickCommand, value))
                    return;
                _mapImageClickCommand = value;
                RaisePropertyChanged("MapImageClickCommand");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand<string> _linkPressedCommand;
        public MvxCommand<string> LinkPressedCommand
        {
            get { return _linkPressedCommand; }
            set
            {
                if (Equals(_linkPressedCommand, value))
                    return;
                _linkPressedCommand = value;
                RaisePropertyChanged("LinkPressedCommand");
            }
        }

        #endregion

        #region Protected Methods

        protected override async Task ObtainAndPrepareDataAsync()
        {
            if (InitData > -1)
            {
                // Id 0 is valid and fetched, since the check is greater than -1; only -1 or lower
                // skips the call.
                var model = await ServerCommandWrapper(_serverApiService.Value.GetNotificationDetails, InitData);
                // A null response, or a Normalize result of another type, leaves DataModel null,
                // which makes both command handlers return early.
                DataModel = model?.Normalize() as NotificationDetailsModel;
            }
        }

        #endregion

        #region Command Handlers

        void HandleMapImageClickCommand()
        {
            if (DataModel == null)
                return;

            // The ?. operators pass null coordinates instead of throwing when Location is missing,
            // while the road name is still passed.
            ShowMapViewWithCoordinates(DataModel.RoadName, DataModel.Location?.Latitude, DataModel.Location?.Longitude);
        }

        void HandleLinkPressedCommand(string url)
        {
            if (DataModel == null)
                return;

            // The notification title is paired with the tapped url when the web view opens.
            ShowWebView(DataModel.Title, url);
        }

        #endregion
    }
}
