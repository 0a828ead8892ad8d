/*
 * Looks up background and text colours for a speed value in an ordered list of predicate-based
 * ColorLevel entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ColoradoRoads.Utils
{
	public class SpeedLevelColorManager : List<ColorLevel>
	{
		public SpeedLevelColorManager()
		{
		}

		public ColorLevel GetColorLevelModel( int level )
		{
			// The first matching entry wins, so the order in which entries are added decides
			// overlaps. It returns null when no entry matches.
			return this.FirstOrDefault( item => item.IsHit( level ) );
		}
	}

	public class ColorLevel
	{
		private Func<int, bool> _predicat;

		public ColorLevel( Func<int, bool> predicat, string hexBgColor, string hexTextColor )
		{
			// A null predicate becomes one that never matches. Null colours fall back to a white
			// background and black text.
			_predicat = predicat ?? ( deg => false );
			HexBgColor = hexBgColor ?? "#FFFFFF";
			HexTextColor = hexTextColor ?? "#000000";
		}

		public string HexBgColor
		{
			get;
			protected set;
		}

		public string HexTextColor
		{
			get;
			protected set;
		}

		public bool IsHit( int speed )
		{
			return _predicat( speed );
		}
	}
}
