/*
 * Process exit codes; ConnectToTfsCollection exits with NothingSucceeded (100) when the personal
 * access token is rejected.
 */
namespace ConsoleLibrary
{
    public enum ExitCodes
    {
        Success = 0,
        PartialSuccess = 1,
        UnrecognizedCommand = 2,
        NothingSucceeded = 100,
    };
}
