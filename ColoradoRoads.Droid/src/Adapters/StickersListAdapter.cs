/*
 * Picks each sticker row's layout from the sticker's own type and ignores the template id
 * MvvmCross passes in. The reuse path and the creation path both go through DefineItemTemplate, so
 * they ask for the same layout for a given source.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid.Adapters
{
    /// <summary>
    /// Rows of a segment's stickers: exits get the exit row and every other sticker the alert row.
    /// </summary>
    public class StickersListAdapter : MvxAdapterWithChangedEvent
    {
        public StickersListAdapter(Context context) : base(context)
        {
        }

        protected StickersListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            // The incoming templateId is replaced, so the base class builds or reuses the row for
            // the layout chosen here.
            return base.GetBindableView(convertView, source, parent, DefineItemTemplate(source));
        }

        protected override IMvxListItemView CreateBindableView(object source, ViewGroup parent, int templateId)
        {
            var view = base.CreateBindableView(source, parent, DefineItemTemplate(source));
            // The new row binds straight to the sticker it was made for.
            view.DataContext = source;

            return view;
        }

        static int DefineItemTemplate(object source)
        {
            // Any source that is not an ExitSticker, null included, gets the alert row.
            return source is ExitSticker ? Resource.Layout.ExitListItem : Resource.Layout.AlertListItem;
        }
    }
}
