/*
 * Draws a horizontal traffic bar from a list of colored segments whose start and end are
 * percentages of the bar's width. Setting SegmentsSource resets the shape lists and requests
 * layout; each OnLayout then rebuilds the drawables from the current size, and OnDraw paints them.
 * Neighbouring segments are joined by a blurred linear gradient whose width comes from the shorter
 * of the two segments, capped by _maxGradientWeight.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Linq;
using ColoradoRoads.Api.New;
using Android.Views;
using ColoradoRoads.Platform;
using TeldaTro.Plugins.Utils;

namespace ColoradoRoads.Droid.Controlls
{
	public class TrafficDiagramView : View
	{
		/// <summary>
		/// Fraction of the measured height that the bar occupies, starting from the top edge.
		/// </summary>
		float percent = 0.8f;

		private Paint cornerPaint;
		List<RectF> _rectangles;
		int _paddingLeft;
		int _paddingTop;

		/// <summary>
		/// Upper bound, in percentage points, on how far the blend reaches to each side of a
		/// boundary between segments.
		/// </summary>
		public float _maxGradientWeight = 1.5f;

		protected TrafficDiagramView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TrafficDiagramView(Context context) : base(context)
		{
			Initialize();
		}

		public TrafficDiagramView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(attrs);
		}

		public TrafficDiagramView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(attrs);
		}

		private void Initialize(IAttributeSet attrs = null)
		{
			// Indexes 0 to 3 in the TypedArray follow this array's order; a missing padding falls
			// back to 2 pixels.
			int[] attribute = {
						Android.Resource.Attribute.PaddingLeft,
						Android.Resource.Attribute.PaddingTop, Android.Resource.Attribute.PaddingBottom,
						Android.Resource.Attribute.PaddingRight };
			Android.Content.Res.TypedArray values = null;
			try
			{
				values = Context.ObtainStyledAttributes(attrs, attribute);
				_paddingLeft = values.GetDimensionPixelOffset(0, 2);
				_paddingTop = values.GetDimensionPixelOffset(1, 2);

				_paddingTop = values.GetDimensionPixelOffset(2, 2);
				_paddingTop = values.GetDimensionPixelOffset(3, 2);
				float textHeight;

				textHeight = (values.HasValue(3)) ? values.GetDimensionPixelOffset(3, -1) : 5;
			}
			catch (Exception e)
			{
				Mvx.Trace(string.Format("{0} - {1}", "TrafficDiagramView", e.Message));
				Mvx.Resolve<IInsightsService>().LogError(e);
			}
			finally
			{
				// Recycled in finally so the TypedArray is returned even when reading throws; it
				// stays null if ObtainStyledAttributes itself failed.
				values?.Recycle();
			}

			cornerPaint = new Paint();
			cornerPaint.Color = Color.LightGray;
			cornerPaint.SetStyle(Paint.Style.Stroke);
			cornerPaint.StrokeWidth = 4;
		}

		public List<TrafficSegment> SegmentsSource
		{
			get { return _segmentsSource; }
			set
			{
				// A null assignment is ignored, keeping the previous segments.
				if (value != null)
				{
					_segmentsSource = value;
					_rectangles = new List<RectF>();
					_drawables = new List<BaseProgressDrawable>();
					RequestLayout();
					Invalidate();
				}
			}
		}

		private void PrepareSegment(List<TrafficSegment> segmentSource)
		{
			var top = 0;
			var viewHeight = MeasuredHeight * percent;

			// Each layout pass rebuilds the shapes for the current size.
			_rectangles.Clear();
			_drawables.Clear();

			RectF rectCorner = new RectF(GetX() - 13, top, Width - 3, top + viewHeight);
			RectF rectTraffic = new RectF(GetX() + 3, top, Width + 13, top + viewHeight);

			_rectangles.Add(rectCorner);

			if (segmentSource.Count == 1)
			{
				_drawables.Add(new SegmentDrawable(rectTraffic, segmentSource[0].StartPercent, segmentSource[0].EndPercent, Color.ParseColor(segmentSource[0].GetHexColor())));
			}
			else
			{
				// Pairs each segment with the next, so n segments give n-1 pairs. Each pair draws its
				// first segment and the blend; the last pair also draws its second segment.
				var segmentPairs = segmentSource.Zip(segmentSource.Skip(1), Tuple.Create);
				// Blend width towards the previous segment; the first segment has none.
				float prevGradWeight = 0;
				// Example with _maxGradientWeight 1.5 and segments A 0–30, B 30–60, C 60–100: pair
				// (A,B) has minLength 30, weight 10, gradWeight 1.5, giving A 0–28.5 and a blend
				// 28.5–31.5; pair (B,C) gives B 31.5–58.5, a blend 58.5–61.5 and, being last, C
				// 61.5–100.
				segmentPairs.ToList().ForEach((pair, i) =>
			{
				// Taking a third of the shorter segment means the blend never eats more than a
				// third of either neighbour from one side.
				var minLength = Math.Min(pair.Item1.EndPercent - pair.Item1.StartPercent, pair.Item2.EndPercent - pair.Item2.StartPercent);
				var weight = minLength / 3;

				var gradWeight = Math.Min(_maxGradientWeight, weight);

				// The first segment keeps its real start; others are shortened on each side by the
				// blend width towards that neighbour.
				_drawables.Add(new SegmentDrawable(rectTraffic, pair.Item1.StartPercent + prevGradWeight, pair.Item1.EndPercent - gradWeight, Color.ParseColor(pair.Item1.GetHexColor())));

				_drawables.Add(new GradientDrawable(rectTraffic, pair.Item1.EndPercent - gradWeight, pair.Item2.StartPercent + gradWeight, Color.ParseColor(pair.Item1.GetHexColor()), Color.ParseColor(pair.Item2.GetHexColor())));

				// Only the last pair draws its second segment, since every earlier second segment
				// is drawn as the next pair's first.
				if (i == segmentPairs.Count() - 1)
					_drawables.Add(new SegmentDrawable(rectTraffic, pair.Item2.StartPercent + gradWeight, pair.Item2.EndPercent, Color.ParseColor(pair.Item2.GetHexColor())));
				prevGradWeight = gradWeight;
			});
			}
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom); // important!

			// Layout can run repeatedly; each pass rebuilds the drawables for the new size.
			if (_segmentsSource?.Any() ?? false)
				PrepareSegment(_segmentsSource);
		}

		List<BaseProgressDrawable> _drawables;
		List<TrafficSegment> _segmentsSource;

		protected override void OnDraw(Canvas canvas)
		{
			if (_drawables?.Any() ?? false)
			{
				// Distinct keeps only the first drawable for each From/To pair, so shapes with
				// identical bounds are drawn once; the reduced list replaces the field.
				_drawables = _drawables.Distinct(new BaseProgressDrawable.DrawableCompaprer()).ToList();

				_drawables.ForEach((dr) => { dr.Draw(canvas); });
			}
		}
	}

	public abstract class BaseProgressDrawable: IDrawable
	{
		RectF _containerRect;

		public BaseProgressDrawable(RectF containerRect, float from, float to)
		{
			_containerRect = containerRect;
			From = from;
			To = to;
		}

		public float From { get; set; }
		public float To { get; set; }

		protected float[] CalculateRegion()
		{
			// Converts From and To percentages to x offsets: a 200-pixel-wide container with From
			// 28.5 and To 31.5 gives 57 and 63. Offsets are measured from x = 0, not from the
			// container's left edge.
			return new float[] { _containerRect.Width() * From / 100, _containerRect.Width() * To / 100 };
		}

		public abstract void Draw(Canvas canvas);

		public class DrawableCompaprer : IEqualityComparer<BaseProgressDrawable>
		{
			/// <summary>
			/// Drawables count as equal when both bounds match, whatever their subtype or color;
			/// the hash XORs the two bound hashes so equal pairs hash alike.
			/// </summary>
			public bool Equals(BaseProgressDrawable x, BaseProgressDrawable y)
			{
				return x.From == y.From && x.To == y.To;
			}

			public int GetHashCode(BaseProgressDrawable obj)
			{
				return obj.From.GetHashCode() ^ obj.To.GetHashCode();
			}
		}
	}
	public class SegmentDrawable : BaseProgressDrawable
	{
		public SegmentDrawable(RectF containerRect, float from, float to, Color color) : base(containerRect, from, to)
		{
			var positions = CalculateRegion();
			// Spans the container's full height between the two computed offsets.
			_rect = new RectF(positions[0], containerRect.Top, positions[1], containerRect.Bottom);

			pGrad = new Paint();
			pGrad.Color = color;
			pGrad.SetStyle(Paint.Style.Fill);
		}

		private Paint pGrad;
		private RectF _rect;

		public override void Draw(Canvas canvas)
		{
			canvas.DrawRect(_rect, pGrad);
		}
	}

	public class GradientDrawable : BaseProgressDrawable
	{
		private RectF rect;
		public GradientDrawable(RectF containerRect, float from, float to, Color fromColor, Color toColor) : base(containerRect, from, to)
		{
			var positions = CalculateRegion();

			rect = new RectF(positions[0], containerRect.Top, positions[1], containerRect.Bottom);

			// The gradient runs horizontally at mid-height, clamped to the end colors outside the
			// two offsets.
			var gradient = new LinearGradient(
			positions[0],
			containerRect.Height() / 2,
			positions[1],
			containerRect.Height() / 2,
			fromColor,
			toColor,
			Shader.TileMode.Clamp
			);

			pGrad = new Paint();
			pGrad.SetMaskFilter(new BlurMaskFilter(8, BlurMaskFilter.Blur.Normal));
			pGrad.Dither = true;
			pGrad.SetShader(gradient);
		}

		Paint pGrad;

		public override void Draw(Canvas canvas)
		{
			canvas.DrawRect(rect, pGrad);
		}
	}
}
