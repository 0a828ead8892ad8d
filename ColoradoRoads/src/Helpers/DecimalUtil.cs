using System;
using System.Globalization;
using System.Text.RegularExpressions;
using CRoadsModels.Models;

namespace ColoradoRoads.Helpers
{
    public class DecimalUtil
	{
		public DecimalUtil()
		{
		}

        /// <summary>
        /// Returns an array of integers, where:
        /// 
        /// [0] = Red
        /// [1] = Green
        /// [2] = Blue
        /// 
        /// If there are any issues along the way, the array will be <code>{ 255, 255, 255 }</code> (white)
        /// </summary>
        /// <returns>The component color.</returns>
        /// <param name="hexColor">Hex color with or without Alpha</param>
        public static int[] HexToComponentColor(string hexColor)
        {
            // Starts as white and is overwritten in place, so a parse failure partway can return a
            // partly filled array.
            int[] defaultRet = { 255, 255, 255 };

            // Strips everything but hex digits first, so "#FF8800" and "ff-88-00" both reduce to
            // six characters.
            string pureHexColor = ExtractHexDigits(hexColor);
            // Only exactly six digits are accepted; an eight-digit value with alpha falls back to
            // white, as does a three-digit short form.
            if (pureHexColor.Length != 6)
            {
                return defaultRet;
            }

            // Each pair is one channel, so "FF8800" gives red 255, green 136, blue 0.
            string redHexPart = pureHexColor.Substring(0, 2);
            string greenHexPart = pureHexColor.Substring(2, 2);
            string blueHexPart = pureHexColor.Substring(4, 2);

            try
            {
                defaultRet[0] = Int32.Parse(redHexPart, NumberStyles.HexNumber);
                defaultRet[1] = Int32.Parse(greenHexPart, NumberStyles.HexNumber);
                defaultRet[2] = Int32.Parse(blueHexPart, NumberStyles.HexNumber);
            }
            catch
            {
                return defaultRet;
            }

            return defaultRet;
        }

        /// <summary>
        /// Keeps only 0-9 and a-f in either case, in their original order; a null input throws when
        /// enumerated.
        /// </summary>
        private static string ExtractHexDigits(string input)
        {
            // remove any character other than 0-9 and A-F
            Regex rgx = new Regex("[abcdefABCDEF\\d]+", RegexOptions.CultureInvariant);
            string newNum = "";
            foreach (char c in input)
            {
                // Each character is tested alone against the pattern, so "\d" could also admit
                // non-ASCII Unicode digits.
                if (rgx.IsMatch(c.ToString()))
                    newNum += c.ToString();
            }

            return newNum;
        }
	}

}
