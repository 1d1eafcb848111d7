/*
 * Picks one of three splash image names at random.
 */
using AlreTor.BLL.CurrentPlatform;
using System;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class SplashScreenUtils
    {
        private static readonly int[] SplashImageNumbers = { 1, 2, 5 };
        public static string GetRandomSplashImageName()
        {
            var random = new Random();
            // The upper bound is exclusive, so the index is 0 to 2 and the result is "Splash_1",
            // "Splash_2" or "Splash_5" with equal chance.
            var index = random.Next(0, SplashImageNumbers.Length);
            var splashNumber = SplashImageNumbers[index];
            return $"Splash_{splashNumber}";
        }
    }
}
