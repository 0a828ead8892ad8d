// Stand-in for MvvmCross 5 (not served by any registry here): view models, navigation by request,
// the view model loader and locator, the application and its start. Navigation builds a request;
// the loader constructs the view model through the IoC, calls its Init methods with the request's
// parameters by name, then Start, and hands it to the registered presenter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string whichProperty)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);

        /// <summary>
        /// Runs the action through the registered main thread dispatcher, or at once when the
        /// platform registered none.
        /// </summary>
        protected void InvokeOnMainThread(Action action)
        {
            if (Mvx.CanResolve<IMvxMainThreadDispatcher>())
            {
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(action);
            }
            else
            {
                action();
            }
        }
    }

    public interface IMvxViewModel
    {
        void Start();
    }

    public class MvxViewModelRequest
    {
        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; } = new Dictionary<string, string>();
    }

    public interface IMvxViewPresenter
    {
        void Show(IMvxViewModel viewModel);

        void Close(IMvxViewModel viewModel);
    }

    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Each public property of the parameter object becomes a request parameter of the same
        /// name.
        /// </summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, object presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            // presentationBundle is ignored in this stub, unlike MvvmCross, which carries it on
            // the request as presentation values.
            var request = new MvxViewModelRequest { ViewModelType = typeof(TViewModel) };
            foreach (var property in parameterValuesObject?.GetType().GetProperties() ?? new PropertyInfo[0])
            {
                request.ParameterValues[property.Name] = property.GetValue(parameterValuesObject)?.ToString();
            }

            // This stub builds and shows the view model at once; MvvmCross instead hands the
            // request to its view dispatcher, and the view model is built when the view is
            // created.
            Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            // MvvmCross closes through a close presentation hint sent to the view dispatcher; this
            // stub calls the presenter directly.
            Mvx.Resolve<IMvxViewPresenter>().Close(viewModel);
            return true;
        }
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public virtual void Start()
        {
        }
    }

    public interface IMvxViewModelLocator
    {
        IMvxViewModel Load(Type viewModelType, IDictionary<string, string> parameterValues);
    }

    public class MvxDefaultViewModelLocator : IMvxViewModelLocator
    {
        public IMvxViewModel Load(Type viewModelType, IDictionary<string, string> parameterValues)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(viewModelType);
            foreach (var init in viewModelType.GetMethods().Where(m => m.Name == "Init"))
            {
                // Each Init parameter gets the raw string, or null when the name is absent, unlike
                // MvvmCross, which converts the text to the parameter's type.
                init.Invoke(viewModel, init.GetParameters().Select(p => parameterValues.TryGetValue(p.Name, out var text) ? text : null).ToArray<object>());
            }

            viewModel.Start();
            return viewModel;
        }
    }

    public interface IMvxViewModelLocatorCollection
    {
        IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request);
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        private readonly IMvxViewModelLocatorCollection _locatorCollection;

        public MvxViewModelLoader(IMvxViewModelLocatorCollection locatorCollection)
        {
            _locatorCollection = locatorCollection;
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = _locatorCollection.FindViewModelLocator(request).Load(request.ViewModelType, request.ParameterValues);
            Mvx.Resolve<IMvxViewPresenter>().Show(viewModel);
            return viewModel;
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public abstract class MvxApplication : IMvxViewModelLocatorCollection
    {
        private IMvxViewModelLocator _defaultLocator;

        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes() => GetType().GetTypeInfo().Assembly.CreatableTypes();

        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.RegisterSingleton(appStart);

        protected virtual IMvxViewModelLocator CreateDefaultViewModelLocator() => new MvxDefaultViewModelLocator();

        public IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request)
            => _defaultLocator ?? (_defaultLocator = CreateDefaultViewModelLocator());
    }
}
