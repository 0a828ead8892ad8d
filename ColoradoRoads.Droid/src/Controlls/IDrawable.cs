using Android.Graphics;

namespace ColoradoRoads.Droid.Controlls
{
	/// <summary>
	/// A shape that paints itself onto a canvas.
	/// </summary>
	public interface IDrawable
	{
		void Draw(Canvas canvas);
	}
}
