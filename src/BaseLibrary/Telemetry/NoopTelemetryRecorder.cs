/*
 * Supplies a telemetry recorder whose tracking calls do nothing. The one exception is starting a
 * feature, which returns an operation that times itself with a stopwatch from construction until
 * it is ended, cancelled or disposed.
 */
using System;
using System.Diagnostics;

namespace BaseLibrary.Telemetry
{
    /// <summary>
    /// Records nothing; a timed operation only times itself.
    /// </summary>
    public class NoopTelemetryRecorder : ITelemetryRecorder
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void TrackFeatureUsage(string featureName)
        {
        }

        public ITelemetryTimedOperation TrackFeatureUsageStarted(string featureName)
        {
            return new TimedOperation(featureName);
        }

        public void TrackValue(string featureName, long trackedValue)
        {
        }

        public void TrackException(Exception ex)
        {
        }

        private class TimedOperation : ITelemetryTimedOperation
        {
            /// <summary>
            /// Timing begins when the operation is created, so Elapsed counts from the
            /// TrackFeatureUsageStarted call.
            /// </summary>
            private readonly Stopwatch stopwatch = Stopwatch.StartNew();

            public TimedOperation(string featureName)
            {
                FeatureName = featureName;
            }

            public string FeatureName { get; }

            public TimeSpan Elapsed
            {
                // Reads live while running and stays frozen once stopped.
                get { return stopwatch.Elapsed; }
            }

            /// <summary>
            /// Stopping again has no effect, so a later Cancel or Dispose keeps the value End
            /// returned.
            /// </summary>
            public TimeSpan End()
            {
                stopwatch.Stop();
                return stopwatch.Elapsed;
            }

            public void Cancel()
            {
                stopwatch.Stop();
            }

            public void Dispose()
            {
                stopwatch.Stop();
            }
        }
    }
}
