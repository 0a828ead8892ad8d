/*
 * Plays a video from a URL in an inflated layout with a close button and a loading spinner, and
 * raises Close when playback finishes or the button is pressed. StartWithUrl shows the spinner;
 * once the player is prepared, this view registers as its info listener and hides or shows the
 * spinner on rendering start and buffering events. Dispose stops playback and detaches the
 * listeners before releasing the video view and button.
 */
using System;

using Android.Content;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Media;

namespace ColoradoRoads.Droid.Controlls
{
    public class VideoPlayer : RelativeLayout, View.IOnClickListener, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnInfoListener, MediaPlayer.IOnPreparedListener
    {
		private VideoView _videoView;
		private ImageButton _btnClose;
		private ProgressBar _progressBar;

        protected VideoPlayer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public VideoPlayer(Context context) : base(context)
        {
            Init();
        }

        public VideoPlayer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public VideoPlayer(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public event EventHandler Close;

        void Init()
        {
            // Inflates into this layout, so the three child views looked up below must exist in
            // that layout or FindViewById returns null.
            Inflate(Context, Resource.Layout.view_video_player, this);
            _videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressView);
            _btnClose = FindViewById<ImageButton>(Resource.Id.btnClose);

            _btnClose.SetOnClickListener(this);

            _videoView.SetOnCompletionListener(this);
            _videoView.SetOnPreparedListener(this);
            // With no media controller, the only user control is the close button.
            _videoView.SetMediaController(null);
        }

        public void OnClick(View v)
        {
			// Playback is stopped before Close is raised, so handlers see an already stopped
			// player.
			_videoView.StopPlayback();
			OnClosed();
		}

		public void StartWithUrl(string url)
        {
			_videoView.SetVideoURI(Android.Net.Uri.Parse(url));
			_videoView.RequestFocus();
			_videoView.Start();
			_progressBar.Visibility = ViewStates.Visible;
		}

        protected void OnClosed()
        {
			Close?.Invoke(this, System.EventArgs.Empty);
		}

		public void OnCompletion(MediaPlayer mp)
		{
            OnClosed();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				_videoView.StopPlayback();
				_videoView.SetOnCompletionListener(null);
                _videoView.SetOnInfoListener(null);
                _videoView.SetOnPreparedListener(null);
				_videoView.Dispose();
                _videoView = null;

				_btnClose.SetOnClickListener(null);
				_btnClose.Dispose();
                _btnClose = null;
			}

			base.Dispose(disposing);
        }

        public bool OnInfo(MediaPlayer mp, [Android.Runtime.GeneratedEnum] MediaInfo what, int extra)
        {
			// Returning true marks the event as handled; other info codes return false.
			switch (what)
			{
				case MediaInfo.VideoRenderingStart:
					_progressBar.Visibility = ViewStates.Gone;
					return true;
				case MediaInfo.BufferingStart:
					_progressBar.Visibility = ViewStates.Visible;
					return true;
				case MediaInfo.BufferingEnd:
					_progressBar.Visibility = ViewStates.Gone;
					return true;
				default:
					return false;
			}
		}

        public void OnPrepared(MediaPlayer mp)
		{
            if (mp == null)
                return;
            // The info listener is attached to the prepared MediaPlayer rather than to the
            // VideoView.
            mp.SetOnInfoListener(this);
        }
    }
}
