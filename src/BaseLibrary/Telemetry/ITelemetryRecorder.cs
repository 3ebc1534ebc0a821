/*
 * Telemetry contract with Start and Stop, plus calls that record feature use, numeric values,
 * exceptions and timed operations.
 */
using System;

namespace BaseLibrary.Telemetry
{
    public interface ITelemetryRecorder
    {
        void Start();

        void Stop();

        void TrackFeatureUsage(string featureName);

        ITelemetryTimedOperation TrackFeatureUsageStarted(string featureName);

        void TrackValue(string featureName, long trackedValue);

        void TrackException(Exception ex);
    }
}
