/*
 * Holds a bindable layout that binds only while attached to a window. The constructor inflates
 * LayoutId into this frame through its own MvvmCross binding context, runs InitViews, then defers
 * InitBindings. A DataContext set while detached is only cached and applied on attach; detaching
 * caches the current value and clears the binding.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Fragments;

namespace ColoradoRoads.Droid.Controlls
{
	public abstract class MvxViewHolder : FrameLayout, IMvxBindingContextOwner
	{
		protected abstract int LayoutId { get; }
		private object _cachedDataContext;
		private bool _isAttachedToWindow;

		protected View Content;
		private readonly IMvxAndroidBindingContext _bindingContext;

		/// <summary>
		/// Runtime-handle constructor: it leaves the binding context unset and inflates nothing.
		/// </summary>
		protected MvxViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public MvxViewHolder(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			// LayoutId is read inside the base constructor, so a subclass must not compute it from
			// state set in its own constructor body.
			_bindingContext = new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
			Content = _bindingContext.BindingInflate(this.LayoutId, this);

			InitViews(attrs);
			this.DelayBind(InitBindings);
		}

		protected virtual void InitViews(IAttributeSet attrs)
		{

		}

		protected virtual void InitBindings()
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ClearAllBindings();
				_cachedDataContext = null;
			}

			base.Dispose(disposing);
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			_isAttachedToWindow = true;

			if (_cachedDataContext != null && DataContext == null)
			{
				DataContext = _cachedDataContext;
			}
		}

		protected override void OnDetachedFromWindow()
		{
			// Clears out the binding before detaching from window
			_cachedDataContext = DataContext;
			// This runs while _isAttachedToWindow is still true, so the setter clears the live
			// binding context instead of overwriting the cache with null.
			DataContext = null;

			base.OnDetachedFromWindow();
			_isAttachedToWindow = false;
		}

		[MvxSetToNullAfterBinding()]
		public object DataContext
		{
			get { return _bindingContext.DataContext; }
			set
			{
				if (_isAttachedToWindow)
				{
					_bindingContext.DataContext = value;
				}
				else
				{
					// Avoids bindings being set before the view is attached to the window. 
					_cachedDataContext = value;

					if (_bindingContext.DataContext != null)
					{
						_bindingContext.DataContext = null;
					}
				}
			}
		}

		public IMvxBindingContext BindingContext
		{
			get { return _bindingContext; }
			set { throw new NotImplementedException("BindingContext is readonly in the list item"); }
		}
	}
}
