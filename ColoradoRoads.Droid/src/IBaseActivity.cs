using Android.App;

namespace ColoradoRoads.Droid
{
	/// <summary>
	/// What activities and fragments share with the view extensions: the activity they show in,
	/// their progress overlay and a title setter.
	/// </summary>
	public interface IBaseActivity
	{
		string Title { set; }

		// Progress Dialog interface
		Dialog ProgressDialog { get; set; }

		Activity Current { get; }
	}
}
