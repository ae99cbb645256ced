namespace Siemens.Automation.Setup.Core.Tools
{
    /// <summary>
    /// The Win32 error codes that RegistryEx tells apart.
    /// </summary>
    public enum Win32ErrorCodes
    {
        ERROR_SUCCESS = 0,
        ERROR_FILE_NOT_FOUND = 2,
        ERROR_PATH_NOT_FOUND = 3
    }
}
