/*
 * A RelativeLayout that shows a spinner while Glide loads an image from the URL set through
 * ImageUrl. It then gives the inner ImageView a height that keeps the bitmap's aspect ratio at the
 * width it was laid out with. The view is its own Glide request listener: on failure it shows a
 * placeholder, and on success it resizes the image and hides the spinner.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Exception = System.Exception;

namespace ColoradoRoads.Droid.Controlls
{
	[Preserve(AllMembers = true)]
	public class PreLoaderMvxImageView : RelativeLayout, IRequestListener
	{
		private ProgressBar _progress;
		private ImageView _image;

		/// <summary>
		/// This JNI handle constructor skips Init, so _progress and _image are not created when the
		/// view is built this way.
		/// </summary>
		protected PreLoaderMvxImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
			transfer)
		{
		}

		public PreLoaderMvxImageView(Context context) : base(context)
		{
			Init();
		}

		public PreLoaderMvxImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init();
		}

		public string ImageUrl
		{
			set
			{
				// A null URL is ignored, and whatever image was shown before stays.
				if (value != null)
				{
					Glide.With(Context.ApplicationContext)
						.Load(value)
						.Error(Resource.Drawable.ic_image_placeholder)
						.Listener(this)
						.Into(_image);
				}
			}
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
			if (changed)
			{
				// The laid-out width is stored so that OnResourceReady can derive the matching
				// height from it.
				_image.LayoutParameters.Width = r - l;
			}
		}

		public void Init()
		{
			LayoutInflater.From(Context).Inflate(Resource.Layout.progress_imageview_layout, this);
			LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
			_progress = FindViewById<ProgressBar>(Resource.Id.loader);
			_progress.Indeterminate = true;
			_image = FindViewById<ImageView>(Resource.Id.image);
		}

		public bool OnException(Java.Lang.Exception p0, Java.Lang.Object p1, ITarget p2, bool p3)
		{
			_progress.Visibility = ViewStates.Gone;
			_image.SetImageResource(Resource.Drawable.ic_image_placeholder);
			// Returning true tells Glide the failure is handled, so the placeholder set here is
			// not replaced by Glide's own error handling.
			return true;
		}

		public bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, bool p3, bool p4)
		{
			// Only a GlideBitmapDrawable is sized here; any other drawable, such as an animated
			// GIF, is left to Glide to show as it is.
			var bitmap = (p0 as GlideBitmapDrawable)?.Bitmap;
			if (bitmap == null)
			{
				_progress.Visibility = ViewStates.Gone;
				// Returning false lets Glide put the drawable into the ImageView itself.
				return false;
			}
			// For example, an 800x400 bitmap has a ratio of 2.0, so with an image width of 600 the
			// height becomes 300.
			var aspectRatio = (double) bitmap.Width / bitmap.Height;
			_image.LayoutParameters.Height = (int) (_image.LayoutParameters.Width / aspectRatio);
			_image.SetImageBitmap(bitmap);
			_image.SetScaleType(ImageView.ScaleType.FitXy);
			LayoutParameters.Width = _image.LayoutParameters.Width;
			LayoutParameters.Height = _image.LayoutParameters.Height;
			_progress.Visibility = ViewStates.Gone;
			return true;
		}
	}
}
