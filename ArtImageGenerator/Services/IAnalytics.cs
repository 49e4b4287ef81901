/*
 * Contract for an analytics backend that records named events, optionally with string parameters,
 * revenue amounts and exceptions.
 */
using System;
using System.Collections.Generic;

namespace ArtImageGenerator.Services
{
    public interface IAnalytics
    {
        void TrackEvent(string eventName);
        void TrackEvent(string eventName, Dictionary<string, string> param);
        void ReportRevenue(double price);
        void ReportError(Exception ex);
    }
}
