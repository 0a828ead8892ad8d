/*
 * Code that touches events and properties of the widgets and MvvmCross types used by data binding.
 * This lets the linker see those members referenced, so it keeps them even though binding reaches
 * them through reflection. Each method matters only for the members it names, not for the values
 * it computes.
 */
using System;
using System.Linq.Expressions;
using Android.Widget;
using Android.Views;

namespace ColoradoRoads.Droid
{
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			button.Click += (s, e) => button.Text = button.Text + "";
		}

		public void Include(CheckBox checkBox)
		{
			checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
		}

		public void Include(ViewFlipper flipper)
		{
			// Reading and then writing DisplayedChild references both its getter and its setter.
			flipper.DisplayedChild = flipper.DisplayedChild % 2;
		}

		public void Include(Switch @switch)
		{
			@switch.CheckedChange += (sender, args) => @switch.Checked = !@switch.Checked;
		}

		public void Include(View view)
		{
			view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
			view.Visibility = ViewStates.Gone;
			// Setting Visibility three times references its setter with each ViewStates value.
			view.Visibility = ViewStates.Invisible;
			view.Visibility = ViewStates.Visible;
		}

		public void Include(TextView text)
		{
			text.TextChanged += (sender, args) => text.Text = "" + text.Text;
			text.Hint = "" + text.Hint;
		}

		public void Include(CheckedTextView text)
		{
			text.TextChanged += (sender, args) => text.Text = "" + text.Text;
			text.Hint = "" + text.Hint;
		}

		public void Include(CompoundButton cb)
		{
			cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
		}

		public void Include(SeekBar sb)
		{
			sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
		}

		public void Include(Android.App.Activity act)
		{
			act.Title = act.Title + "";
		}

		public void Include(System.Collections.Specialized.INotifyCollectionChanged changed)
		{
			changed.CollectionChanged += (s, e) =>
			{
				// Building msg reads every property of the event args, which references each
				// getter.
				string msg = "" + e.Action + e.NewItems + e.NewStartingIndex + e.OldItems + e.OldStartingIndex;
			};
		}

		public void Include(System.Windows.Input.ICommand command)
		{
			command.CanExecuteChanged += (s, e) =>
			{
				// CanExecute and Execute are referenced together with CanExecuteChanged.
				if (command.CanExecute(null))
					command.Execute(null);
			};
		}

		public void Include(MvvmCross.Platform.IoC.MvxPropertyInjector injector)
		{
			// Calling the parameterless constructor keeps it available for creation by reflection.
			injector = new MvvmCross.Platform.IoC.MvxPropertyInjector();
		}

		public void Include(System.ComponentModel.INotifyPropertyChanged changed)
		{
			changed.PropertyChanged += (sender, e) =>
			{
				var what = e.PropertyName;
			};
		}

		public void Include(MvvmCross.Platform.IoC.MvxPropertyInjection injection)
		{
			injection = MvvmCross.Platform.IoC.MvxPropertyInjection.None;
		}

		public void Include(MvvmCross.Core.ViewModels.MvxDefaultViewModelLocator locator)
		{
			locator = new MvvmCross.Core.ViewModels.MvxDefaultViewModelLocator();
		}
	}
}
