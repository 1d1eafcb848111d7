/*
 * Picks black or white as the contrast colour for an RGB value, given as an array, a tuple or a
 * list.
 */
using System;
using System.Collections.Generic;

namespace AlreTor.BLL.Utilities
{ 
	public static class ColorUtils
	{
		/// <summary>
		/// Weights 0–255 channels by 0.299, 0.587 and 0.114. A contrastGW below 0.5 means a light
		/// colour and gives black (0); otherwise the result is white (255). Example: 255,255,255
		/// gives 0, so black; 0,0,0 gives 1, so white. Fewer than three items give black, and extra
		/// items are ignored.
		/// </summary>
		public static void CalculateContrastRGB(this int[] input, out int contrastR, out int contrastG, out int contrastB)
        {
            int contrastBW = 0;

            if(input.Length >= 3)
            {
                double contrastGW = 1 - (0.299 * input[0] + 0.587 * input[1] + 0.114 * input[2]) / 255;
                if (contrastGW < 0.5)
                {
                    contrastBW = 0;
                } 
                else
                {
                    contrastBW = 255;
                }
            }

            contrastR = contrastG = contrastB = contrastBW;
        }

        public static void CalculateContrastRGB(this Tuple<int, int, int> input, out int contrastR, out int contrastG, out int contrastB)
        {
            CalculateContrastRGB(new [] { input.Item1, input.Item2, input.Item3 }, out contrastR, out contrastG, out contrastB);
        }

        public static void CalculateContrastRGB(this List<int> input, out int contrastR, out int contrastG, out int contrastB)
        {
            CalculateContrastRGB(input.ToArray(), out contrastR, out contrastG, out contrastB);
        }
	}
}
