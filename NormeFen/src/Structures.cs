/*
 * Shared constants for logging: numeric priority levels, category names, and a severity enum whose
 * values equal those of System.Diagnostics.TraceEventType, so Logger can cast between the two.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace NormeFen
{
    /// <summary>
    /// Holds constants only; a higher number means a higher priority, ranging from 0 to 4.
    /// </summary>
    public struct Priority
    {
        public const int Lowest = 0;
        public const int Low = 1;
        public const int Normal = 2;
        public const int High = 3;
        public const int Highest = 4;

    }

    public struct Category
    {
        public const string General = "General";
        public const string Trace = "Trace";
        public const string Exception = "Exception";
    }

    /// <summary>
    /// The values are powers of two that match System.Diagnostics.TraceEventType one to one;
    /// changing any of them breaks the casts in Logger.
    /// </summary>
    public enum TraceEventType
    {
        Critical = 1,
        Error = 2,
        Warning = 4,
        Information = 8,
        Verbose = 16,
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Start = 256,
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Stop = 512,
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Suspend = 1024,
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Resume = 2048,
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Transfer = 4096
    }
}
