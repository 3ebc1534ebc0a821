/*
 * Analytics modes handed to the tool base class; ExtendedClientBase always passes Off.
 */
namespace InternalLibrary
{
    public enum AnalyticsType
    {
        Off,
        Default,
        TelerikAnalytics
    }
}
