/*
 * Draws a speed indicator bar as a right-pointing arrow, filled with a tiled bitmap chosen by the
 * bound SpeedBarModel. The binding ties the ViewModel property to the whole data context, so each
 * incoming model passes through the ViewModel setter. The setter looks up the model's
 * BackgroundResource as a drawable shader and redraws. Shaders are cached per resource name in a
 * static dictionary shared by every instance. OnLayout rebuilds the arrow path from the current
 * size and padding, and DispatchDraw paints that path beneath the child views.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Animation;
using Android.Views;
using Android.Widget;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Binding.BindingContext;
using System.Collections.Generic;
using MvvmCross.Droid.Shared.Attributes;

namespace ColoradoRoads.Droid.Controlls
{
    [Register("ColoradoRoads.Droid.Controlls.SpeedBarView")]
    public class SpeedBarView : MvxViewHolder
	{
		private Path _cornerPath;
		private Paint _cornerPaint;
		private Paint _fillPaint;
		const int cornerWidth = 1;

        public SpeedBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

		/// <summary>
		/// Static, so shaders are reused by every SpeedBarView. Only successful lookups are stored,
		/// so a resource that is missing or not a BitmapDrawable is looked up again on each call.
		/// </summary>
		private static readonly Dictionary<string, BitmapShader> ShaderCache = new Dictionary<string, BitmapShader>();

		private static BitmapShader GetShader(string resource, Context context)
		{
			BitmapShader rtn = null;

			if (ShaderCache.TryGetValue(resource, out rtn))
			{
				return rtn;
			}

			int id = context.Resources.GetIdentifier(resource, "drawable", context.PackageName);
			Bitmap cellBackground = (ContextCompat.GetDrawable(context, id) as BitmapDrawable)?.Bitmap;

			if (cellBackground != null)
			{
				rtn = new BitmapShader(cellBackground, Shader.TileMode.Repeat, Shader.TileMode.Repeat);
				ShaderCache.Add(resource, rtn);
			}

			return rtn;
		}

		public new SpeedBarModel ViewModel
		{
			get { return (SpeedBarModel)DataContext; }        
			set
			{
				// A null model is ignored, leaving the previous data context and fill shader in
				// place.
				if (value != null)
				{
					DataContext = value;
					SetFillColor(value.BackgroundResource);
				}
			}
		}

		/// <summary>
		/// Relies on the _fillPaint created in InitViews, so it must not run before InitViews. A
		/// null shader from GetShader is passed straight to the paint.
		/// </summary>
		public void SetFillColor(string source)
		{
			var shader = GetShader(source, Context);
			_fillPaint.SetShader(shader);
			Invalidate();
		}

		protected override int LayoutId
		{
			get
			{
				return Resource.Layout.control_speed_indicator;
			}
		}
		protected override void InitViews(IAttributeSet attrs)
		{
			_cornerPath = new Path();

			_fillPaint = new Paint();
			_fillPaint.AntiAlias = true;
			_fillPaint.SetPathEffect(new CornerPathEffect(8));
			_fillPaint.StrokeJoin = Paint.Join.Round;
			_fillPaint.StrokeCap = Paint.Cap.Round;

			_cornerPaint = new Paint();
			_cornerPaint.Color = Color.Gray;
			_cornerPaint.SetStyle(Paint.Style.Stroke);
			_cornerPaint.AntiAlias = true;
			_cornerPaint.StrokeWidth = cornerWidth;
			_cornerPaint.SetPathEffect(new CornerPathEffect(8));
			_cornerPaint.StrokeJoin = Paint.Join.Round;
			_cornerPaint.StrokeCap = Paint.Cap.Round;
		}

		protected override void InitBindings()
		{
			var set = this.CreateBindingSet<SpeedBarView, SpeedBarModel>();
			set.Bind().For(v => v.ViewModel).To(vm => vm);

			set.Apply();
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom);

			// Inset by the stroke width so the 1-pixel outline stays inside the padded bounds.
			var left2 = PaddingLeft + cornerWidth;
			var top2 = PaddingTop + cornerWidth;
			var right2 = Width - PaddingRight - cornerWidth;
			var bot2 = Height - PaddingBottom - cornerWidth;

			_cornerPath.Reset();
			_cornerPath.MoveTo(right2, Height / 2); //Move canvas to middle right
			// Example: width 100 with no padding gives left2 1 and right2 99, so this x is 1 + 98
			// * 0.85 = 84.3. The tip then spans the last 15% of the width.
			_cornerPath.LineTo((float)(left2 + (right2 - left2) * 0.85), bot2); //draw line to 85% width, bottom
			_cornerPath.LineTo(left2, bot2); //line to lower left
			_cornerPath.LineTo(left2, top2); //line to top left
			_cornerPath.LineTo((float)(left2 + (right2 - left2) * 0.85), top2); //line to 85% width, top
			_cornerPath.Close();// finish line back to start
		}

		protected override void DispatchDraw(Canvas canvas)
		{
			// Fill first, then the gray outline over its edge, then the child views above both.
			canvas.DrawPath(_cornerPath, _fillPaint);
			canvas.DrawPath(_cornerPath, _cornerPaint);
			base.DispatchDraw(canvas);
		}

	}

}
