/*
 * Disposable handle for one timed feature use, with elapsed time, End and Cancel.
 */
using System;

namespace BaseLibrary.Telemetry
{
    public interface ITelemetryTimedOperation : IDisposable
    {
        string FeatureName { get; }

        TimeSpan Elapsed { get; }

        TimeSpan End();

        void Cancel();
    }
}
