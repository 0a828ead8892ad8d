using System;
using System.Threading.Tasks;
using ColoradoRoads.Enums;
using ColoradoRoads.Messages;
using ColoradoRoads.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels
{
    /// <summary>
    /// Base of every screen: loads its data on Start with a busy state around it, reports any
    /// error as a toast and a log entry instead of throwing, and holds the shared navigation.
    /// </summary>
    [Preserve(AllMembers = true)]
    public abstract class ViewModelBase : MvxViewModel
    {
        #region Fields

        /// <summary>
        /// The web map page; a query or coordinates are appended to it.
        /// </summary>
        private const string MapPageUrl = "https://m.roadportal.example/map?mobile=true";

        /// <summary>
        /// Resolved on first use, so models built by deserialization never touch the container.
        /// </summary>
        protected readonly Lazy<IRestApiService> _serverApiService = new Lazy<IRestApiService>(Mvx.Resolve<IRestApiService>);
        protected readonly Lazy<IPlatform> _platformService = new Lazy<IPlatform>(Mvx.Resolve<IPlatform>);

        #endregion

        #region Ctor

        protected ViewModelBase()
        {
            ShowMenuCommand = new MvxCommand(() => ShowViewModel<MenuViewModel>());
        }

        #endregion

        #region Properties

        private string _title;
        public virtual string Title
        {
            get { return _title; }
            set
            {
                if (string.Equals(_title, value))
                    return;
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public virtual Tuple<BannerType, string> BannerTuple => null;

        public virtual string DroidBannerId => null;

        /// <summary>
        /// When true, the data is loaded again every time the screen comes back to the front.
        /// </summary>
        protected virtual bool ShoulUpdateOnFocus => false;

        private BusyState _busyState;
        public BusyState BusyState
        {
            get { return _busyState; }
            set
            {
                if (_busyState == value)
                    return;
                _busyState = value;
                RaisePropertyChanged(nameof(BusyState));
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public bool IsBusy
        {
            get { return BusyState != BusyState.None; }
            set { BusyState = value ? BusyState.Load : BusyState.None; }
        }

        public IMvxCommand ShowMenuCommand { get; set; }

        #endregion

        #region Lifecycle

        public override void Start()
        {
            base.Start();
            ObtainAndPrepareData();
        }

        public virtual void OnResume()
        {
            if (ShoulUpdateOnFocus)
            {
                BusyState = BusyState.Reload;
                ObtainAndPrepareData();
            }
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroy()
        {
        }

        #endregion

        #region Data

        protected virtual async void ObtainAndPrepareData()
        {
            if (BusyState == BusyState.None)
                BusyState = BusyState.Load;
            try
            {
                await ObtainAndPrepareDataAsync();
            }
            catch (Exception e)
            {
                ReportError(e);
            }
            finally
            {
                BusyState = BusyState.None;
            }
        }

        protected virtual Task ObtainAndPrepareDataAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs one server call; a failure is reported and gives the default result.
        /// </summary>
        protected async Task<TResult> ServerCommandWrapper<TParameter, TResult>(Func<TParameter, Task<TResult>> serverCommand, TParameter parameter)
        {
            try
            {
                return await serverCommand(parameter);
            }
            catch (Exception e)
            {
                ReportError(e);
                return default(TResult);
            }
        }

        private void ReportError(Exception e)
        {
            Mvx.Trace(e.Message);
            Mvx.Resolve<IInsightsService>().LogError(e);
            InvokeOnMainThread(() => _platformService.Value.ShowToast(e.Message));
        }

        #endregion

        #region Navigation

        protected Task ShowViewModelWithParameters<TViewModel, TParameter>(TParameter parameter)
            where TViewModel : IMvxViewModel
        {
            ShowViewModel<TViewModel>(new InitParameter<TParameter>(parameter));
            return Task.CompletedTask;
        }

        protected Task ShowWebView(string title, string url)
        {
            return ShowViewModelWithParameters<CommonWebViewModel, Request>(new Request { Title = title, Uri = url });
        }

        protected Task ShowMapView(string title, string query)
        {
            return ShowWebView(title, MapPageUrl + query);
        }

        protected Task ShowMapViewWithCoordinates(string title, string latitude, string longitude)
        {
            return ShowMapView(title, $"&lat={latitude}&lon={longitude}");
        }

        protected void ShowImageModally(string imageUrl)
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new ShowImageModallyMessage(imageUrl));
        }

        protected void ShowVideoModally(string videoUrl)
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new ShowVideoModallyMessage(videoUrl));
        }

        public Task Close()
        {
            Close(this);
            return Task.CompletedTask;
        }

        #endregion
    }

    /// <summary>
    /// A screen shown with one value: Init takes it as JSON and hands it to RealInit.
    /// </summary>
    [Preserve(AllMembers = true)]
    public abstract class ViewModelBase<TInit> : ViewModelBase, IInitViewModel<TInit>
    {
        public TInit InitData { get; set; }

        public void Init(string parameter)
        {
            if (parameter != null)
            {
                RealInit(JsonConvert.DeserializeObject<TInit>(parameter));
            }
        }

        public virtual void RealInit(TInit parameter)
        {
            InitData = parameter;
        }
    }

    /// <summary>
    /// Carries a value to the screen being shown, as the JSON that its Init takes.
    /// </summary>
    public class InitParameter<T>
    {
        public InitParameter(T value)
        {
            parameter = JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Named as the argument of Init, since request parameters are matched by name.
        /// </summary>
        public string parameter { get; }
    }
}
