/*
 * Contract for any component that accepts an error message to report.
 */
namespace BaseLibrary
{
    public interface IErrorReporting
    {
        void ReportError(string errorMessage);
    }
}
