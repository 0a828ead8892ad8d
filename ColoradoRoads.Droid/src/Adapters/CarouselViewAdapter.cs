using System;
using System.Collections;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;

namespace ColoradoRoads.Droid.Adapters
{
    /// <summary>
    /// Pager adapter with one page per item of DataSource: each page is inflated from the template
    /// and filled by the caller, and the pager moves on every SecondsForWait seconds.
    /// </summary>
    public class CarouselViewAdapter : PagerAdapter
    {
        readonly Context _context;
        readonly ViewPager _pager;
        readonly int _templateId;
        readonly Action<View, object> _fillTemplate;
        readonly Handler _handler = new Handler(Looper.MainLooper);

        IList _dataSource;
        int _secondsForWait;

        public CarouselViewAdapter(Context context, ViewPager pager, int templateId, Action<View, object> fillTemplate)
        {
            _context = context;
            _pager = pager;
            _templateId = templateId;
            _fillTemplate = fillTemplate;
        }

        public IList DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                NotifyDataSetChanged();
                RestartTimer();
            }
        }

        /// <summary>
        /// Zero or less stops the rotation.
        /// </summary>
        public int SecondsForWait
        {
            get { return _secondsForWait; }
            set
            {
                _secondsForWait = value;
                RestartTimer();
            }
        }

        public override int Count => _dataSource?.Count ?? 0;

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }

        /// <summary>
        /// Every page is rebuilt when the data changes.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object @object)
        {
            return PositionNone;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var page = LayoutInflater.From(_context).Inflate(_templateId, container, false);
            _fillTemplate?.Invoke(page, _dataSource[position]);
            container.AddView(page);

            return page;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            container.RemoveView(@object as View);
        }

        void RestartTimer()
        {
            _handler.RemoveCallbacksAndMessages(null);
            if (_secondsForWait > 0 && Count > 1)
            {
                _handler.PostDelayed(ShowNextPage, _secondsForWait * 1000);
            }
        }

        void ShowNextPage()
        {
            // A pager that has left the screen stops the rotation until new data or a new wait
            // arrives.
            if (_pager.WindowToken == null || Count < 2) return;

            _pager.SetCurrentItem((_pager.CurrentItem + 1) % Count, true);
            RestartTimer();
        }
    }
}
