/*
 * Tracks how far a video has played between a start time and a duration. Update feeds in the
 * player's position, and while the duration is positive it recomputes the end-reached flag and the
 * raw percent. The derived properties clamp the raw values to sensible ranges.
 */
using System;
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL.Media
{
    public class VideoPlaybackStatus
    {
        public bool DidReachEndTime { get; set; }

        public Exception Exception { get; set; }

        public double StartTime { get; private set; }

        /// <summary>
        /// A duration of zero or less means there is no end, so the end becomes double.MaxValue;
        /// for example, a start of 10 and a duration of 30 give 40.
        /// </summary>
        public double EndTime => Duration > 0 ? StartTime + Duration : double.MaxValue;

        public double CurrentTime { get; private set; }

        public double TotalSecondsPlayed => CurrentTime - StartTime;

        public double SecondsPlayed => TotalSecondsPlayed.Clamp(0, double.MaxValue);

        public double TotalPercentPlayed { get; private set; }

        public double PercentPlayed => TotalPercentPlayed.Clamp(0, 100);

        /// <summary>
        /// The large default keeps EndTime far away until Set or Update supplies a real duration.
        /// </summary>
        public double Duration { get; private set; } = 2_147_483_647; // int max

        public VideoPlaybackStatus()
        {
        }

        public VideoPlaybackStatus(double startTime, double duration)
        {
            StartTime = startTime;
            Duration = duration;
        }

        public void Set(double startTime, double duration)
        {
            StartTime = startTime;
            Duration = duration;
            // Resets only the percent; CurrentTime and DidReachEndTime keep their previous values.
            TotalPercentPlayed = 0;
        }

        public void Update(double currentTime, int startTime, int duration)
        {
            CurrentTime = currentTime;
            StartTime = startTime;
            Duration = duration;

            // With a zero or negative duration, the flag and percent keep their old values, so
            // there is no division by zero. Example: current 25, start 10 and duration 30 give 15
            // seconds played and 50 percent.
            if (Duration > 0)
            {
                DidReachEndTime = CurrentTime >= EndTime;
                TotalPercentPlayed = TotalSecondsPlayed * 100 / Duration;
            }
        }
    }
}
