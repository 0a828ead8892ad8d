using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ColoradoRoads.Droid
{
	public static class LinqBindingEx
	{
		/// <summary>
		/// Calls action with the property's current value, then again on the UI thread each time
		/// the view model reports that property changed. Once the screen's activity is gone or
		/// finishing, the handler unsubscribes itself instead.
		/// </summary>
		public static void AddLinqBinding<TViewModel, TValue>(this IBaseActivity This, TViewModel viewModel,
			Expression<Func<TViewModel, TValue>> property, Action<TValue> action) where TViewModel : INotifyPropertyChanged
		{
			if (viewModel == null) return;

			var propertyName = (property.Body as MemberExpression)?.Member.Name;
			var getValue = property.Compile();

			PropertyChangedEventHandler handler = null;
			handler = (sender, e) =>
			{
				// An empty name means every property changed.
				if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != propertyName) return;

				var activity = This.Current;
				if (activity == null || activity.IsFinishing)
				{
					viewModel.PropertyChanged -= handler;
					return;
				}

				activity.RunOnUiThread(() => action(getValue(viewModel)));
			};

			viewModel.PropertyChanged += handler;
			action(getValue(viewModel));
		}
	}
}
