/*
 * Portrait activity for road details whose description text routes link taps to the view model
 * instead of opening them directly.
 */
using Android.App;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using System.Linq;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;

namespace ColoradoRoads.Droid.Views
{
    [Activity(Label = "RoadDetailsView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RoadDetailsView : BaseActivity<RoadDetailsViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.activity_roaddetails; }

        protected override bool ShowBusyIndicator { get => true; }

        protected override void InitObjects()
        {
            // A link pressed in the description opens through the view model's command.
            FindViewById<TextView>(Resource.Id.description).MovementMethod = new LinkPressedMovementMethod { LinkPressed = url => ViewModel?.LinkPressedCommand.Execute(url) };
        }

        class LinkPressedMovementMethod : LinkMovementMethod
        {
            public System.Action<string> LinkPressed;

            /// <summary>
            /// On finger up, finds the URLSpan under the touched character; if there is one, its
            /// URL goes to LinkPressed and the event is consumed, otherwise LinkMovementMethod
            /// handles the touch as usual.
            /// </summary>
            public override bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent e)
            {
                if (e.Action == MotionEventActions.Up)
                {
                    var offset = widget.GetOffsetForPosition(e.GetX(), e.GetY());
                    // Only the first span at that offset is used; spans of other types are
                    // excluded by the URLSpan class filter.
                    var link = buffer.GetSpans(offset, offset, Java.Lang.Class.FromType(typeof(URLSpan))).Select(span => span.JavaCast<URLSpan>()).FirstOrDefault();
                    if (link != null)
                    {
                        LinkPressed?.Invoke(link.URL);
                        return true;
                    }
                }

                return base.OnTouchEvent(widget, buffer, e);
            }
        }
    }
}
